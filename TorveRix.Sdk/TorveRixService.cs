using System.Diagnostics.CodeAnalysis;
using TorveRix.Sdk.Api;
using TorveRix.Sdk.Api.Facade;
using TorveRix.Sdk.Device.Facade;
using Unity;

namespace TorveRix.Sdk
{
    public class TorveRixService
    {
        public IAuthenticationServiceFacade Authentication { get; }
        public IUserServiceFacade User { get; }
        public ITransactionServiceFacade Transaction { get; }
        /// <summary>
        /// Internal, so outside consumers see only the public facades.
        /// </summary>
        internal ITransactionServiceFacadeInternal TransactionInternal { get; }
        public ICardReaderFacade CardReader { get; }
        public ICardPaymentFacade CardPayment { get; }

        private IUnityContainer Container { get; }

        [ExcludeFromCodeCoverage]
        public TorveRixService() : this(new SdkUnityContainer().Container) { }

        /// <summary>
        /// Resolves the configuration from the container on every call, which is why the container
        /// is kept after construction.
        /// </summary>
        internal void SetEnvironmentType(EnvironmentType environmentType)
            => Container.Resolve<IServiceConfiguration>().SetEnvironmentType(environmentType);

        // The constructor wires up all required properties and dependencies for the TorveRixService based on its parameters.
        // The container is responsible for providing all required instances
        // and stays on hand to resolve types when requested later.
        internal TorveRixService(IUnityContainer container)
        {
            Container = container;

            // Each facade is resolved once, here; an interface not registered in the container
            // makes the constructor throw.
            Authentication = container.Resolve<IAuthenticationServiceFacade>();
            User = container.Resolve<IUserServiceFacade>();
            Transaction = container.Resolve<ITransactionServiceFacade>();

            // hidden for api consumer
            TransactionInternal = container.Resolve<ITransactionServiceFacadeInternal>();

            CardReader = container.Resolve<ICardReaderFacade>();
            CardPayment = container.Resolve<ICardPaymentFacade>();
        }
    }
}
