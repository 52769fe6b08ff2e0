// Stand-in for Windows.Storage.Streams: buffers, the serial device's input/output streams and DataReader/DataWriter over them.
using System;
using System.Collections.Generic;
using System.Threading;
using Windows.Foundation;

namespace Windows.Storage.Streams
{
    public interface IBuffer
    {
    }

    public interface IInputStream : IDisposable
    {
    }

    public interface IOutputStream : IDisposable
    {
    }

    public enum InputStreamOptions
    {
        None = 0,
        Partial = 1
    }

    internal sealed class ByteBuffer : IBuffer
    {
        internal ByteBuffer(byte[] bytes)
        {
            Bytes = bytes;
        }

        internal byte[] Bytes { get; }
    }

    /// <summary>Bytes the device sent and the host has not read yet; reads block until enough bytes are there.</summary>
    internal sealed class InputQueue : IInputStream
    {
        private readonly List<byte> _bytes = new List<byte>();
        private bool _closed;

        internal void Add(byte[] data)
        {
            lock (_bytes)
            {
                _bytes.AddRange(data);
                Monitor.PulseAll(_bytes);
            }
        }

        internal byte[] Take(uint count, bool partial)
        {
            lock (_bytes)
            {
                while (!_closed && (_bytes.Count == 0 || (!partial && _bytes.Count < count)))
                    Monitor.Wait(_bytes);
                if (_closed)
                    throw new ObjectDisposedException(nameof(IInputStream), "The device was closed.");

                var taken = _bytes.GetRange(0, (int) Math.Min(count, (uint) _bytes.Count)).ToArray();
                _bytes.RemoveRange(0, taken.Length);
                return taken;
            }
        }

        public void Dispose()
        {
            lock (_bytes)
            {
                _closed = true;
                Monitor.PulseAll(_bytes);
            }
        }
    }

    /// <summary>Hands every stored block of bytes to the device.</summary>
    internal sealed class OutputSink : IOutputStream
    {
        private readonly Action<byte[]> _write;
        private bool _closed;

        internal OutputSink(Action<byte[]> write)
        {
            _write = write;
        }

        internal void Write(byte[] data)
        {
            if (_closed)
                throw new ObjectDisposedException(nameof(IOutputStream), "The device was closed.");
            _write(data);
        }

        public void Dispose()
        {
            _closed = true;
        }
    }

    public sealed class DataReader : IDisposable
    {
        private readonly InputQueue _stream;
        private readonly List<byte> _loaded = new List<byte>();

        public DataReader(IInputStream inputStream)
        {
            // Because of this cast, the stub accepts only the serial device's own input stream,
            // and any other IInputStream throws InvalidCastException. The Windows DataReader takes
            // any input stream.
            _stream = (InputQueue) inputStream;
        }

        public InputStreamOptions InputStreamOptions { get; set; }

        public uint UnconsumedBufferLength
        {
            get
            {
                lock (_loaded)
                    return (uint) _loaded.Count;
            }
        }

        public IAsyncOperation<uint> LoadAsync(uint count)
        {
            return AsyncOperation.Run(() =>
            {
                var bytes = _stream.Take(count, InputStreamOptions == InputStreamOptions.Partial);
                lock (_loaded)
                    _loaded.AddRange(bytes);
                return (uint) bytes.Length;
            });
        }

        public void ReadBytes(byte[] value)
        {
            lock (_loaded)
            {
                _loaded.CopyTo(0, value, 0, value.Length);
                _loaded.RemoveRange(0, value.Length);
            }
        }

        /// <summary>
        /// This is empty, so the input stream stays open. Disposing a Windows DataReader closes its
        /// stream unless it was detached.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public sealed class DataWriter : IDisposable
    {
        private readonly OutputSink _stream;
        private readonly List<byte> _pending = new List<byte>();

        public DataWriter(IOutputStream outputStream)
        {
            _stream = (OutputSink) outputStream;
        }

        public void WriteBytes(byte[] value)
        {
            _pending.AddRange(value);
        }

        public IAsyncOperation<uint> StoreAsync()
        {
            var data = _pending.ToArray();
            _pending.Clear();
            _stream.Write(data);
            return AsyncOperation.Done((uint) data.Length);
        }

        /// <summary>
        /// This is also empty, so the output stream stays open. A Windows DataWriter closes its
        /// stream on dispose unless it was detached.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
