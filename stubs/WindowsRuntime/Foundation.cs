// Stand-in for the Windows Runtime projection (Windows.winmd + System.Runtime.WindowsRuntime.dll):
// Windows.Foundation async operations and event handlers, the await/AsTask helpers and the byte[]/IBuffer helpers.
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Storage.Streams;

namespace Windows.Foundation
{
    public delegate void TypedEventHandler<TSender, TResult>(TSender sender, TResult args);

    public interface IAsyncOperation<TResult>
    {
        TResult GetResults();
    }

    internal sealed class AsyncOperation<TResult> : IAsyncOperation<TResult>
    {
        internal AsyncOperation(Task<TResult> task)
        {
            Task = task;
        }

        internal Task<TResult> Task { get; }

        /// <summary>As in Windows: the results are there only once the operation has completed.</summary>
        public TResult GetResults()
        {
            if (!Task.IsCompleted)
                throw new System.InvalidOperationException("A method was called at an unexpected time.");
            return Task.GetAwaiter().GetResult();
        }
    }

    internal static class AsyncOperation
    {
        internal static IAsyncOperation<T> Done<T>(T result) => new AsyncOperation<T>(Task.FromResult(result));

        internal static IAsyncOperation<T> Run<T>(System.Func<T> work) => new AsyncOperation<T>(Task.Run(work));
    }
}

namespace System
{
    public static class WindowsRuntimeSystemExtensions
    {
        public static Task<TResult> AsTask<TResult>(this IAsyncOperation<TResult> source)
        {
            // Any other IAsyncOperation implementation throws InvalidCastException here, unlike
            // Windows, which converts any implementation.
            return ((AsyncOperation<TResult>) source).Task;
        }

        public static System.Runtime.CompilerServices.TaskAwaiter<TResult> GetAwaiter<TResult>(this IAsyncOperation<TResult> source)
        {
            return source.AsTask().GetAwaiter();
        }
    }
}

namespace System.Runtime.InteropServices.WindowsRuntime
{
    public static class WindowsRuntimeBufferExtensions
    {
        public static IBuffer AsBuffer(this byte[] source)
        {
            return new ByteBuffer(source);
        }

        public static byte[] ToArray(this IBuffer source)
        {
            // Only this stub's own buffers convert; any other IBuffer throws InvalidCastException,
            // unlike Windows.
            return (byte[]) ((ByteBuffer) source).Bytes.Clone();
        }
    }
}
