/*
 * Builds and owns a Unity dependency-injection container that maps the SDK's interfaces to their
 * implementations. The constructor creates the container, then fills it in two passes. The first
 * pass adds shared infrastructure such as configuration, clock, logging, serial and
 * device-information facades. The second adds the API mappers, services and facades, plus the card
 * reader protocol, Bluetooth, geolocation and environment types. Most mappings use
 * ContainerControlledLifetimeManager, so one instance is built on first resolve and reused, while
 * a few connection, reader and watcher types stay transient. Callers resolve through the Container
 * property, and Dispose releases the container along with the singletons it created.
 */
using System;
using System.Device.Location;
using Unity;
using Unity.Injection;
using Unity.Lifetime;
using TorveRix.Sdk.Api;
using TorveRix.Sdk.Api.Authentication;
using TorveRix.Sdk.Api.Authentication.Json;
using TorveRix.Sdk.Api.Authentication.Mapper;
using TorveRix.Sdk.Api.Authentication.OAuth;
using TorveRix.Sdk.Api.CardReader;
using TorveRix.Sdk.Api.Client;
using TorveRix.Sdk.Api.Facade;
using TorveRix.Sdk.Api.Transaction;
using TorveRix.Sdk.Api.Transaction.Mapper;
using TorveRix.Sdk.Api.TransactionGateway;
using TorveRix.Sdk.Api.TransactionGateway.Mapper;
using TorveRix.Sdk.Api.User;
using TorveRix.Sdk.Api.User.Mapper;
using TorveRix.Sdk.Device.Facade;
using TorveRix.Sdk.Device.Net;
using TorveRix.Sdk.Device.Protocol.Emv.Command.Converter;
using TorveRix.Sdk.Device.Protocol.Emv.Response;
using TorveRix.Sdk.Device.Protocol.Emv.Response.Converter;
using TorveRix.Sdk.Device.Protocol.Tlv.Parser;
using TorveRix.Sdk.Device.Reader;
using TorveRix.Sdk.Device.Reader.Connection;
using TorveRix.Sdk.Device.Reader.Service;
using TorveRix.Sdk.Environment.ApplicationInformation;
using TorveRix.Sdk.Environment.DeviceInformation;
using TorveRix.Sdk.Environment.Geo;
using TorveRix.Sdk.Environment.Net;
using TorveRix.Sdk.Environment.Wmi;
using TorveRix.Sdk.Shared;
using TorveRix.Sdk.Shared.Date;
using TorveRix.Sdk.Shared.Diagnostics;
using TorveRix.Sdk.Api.Emv;
using GeoCoordinate = System.Device.Location.GeoCoordinate;
using GeoCoordinateWatcher = System.Device.Location.GeoCoordinateWatcher;
using IGeoPositionWatcher = System.Device.Location.IGeoPositionWatcher<System.Device.Location.GeoCoordinate>;

namespace TorveRix.Sdk
{
    /// <summary>
    /// Unity container for the TorveRix SDK. 
    /// </summary>
    internal class SdkUnityContainer : IDisposable
    {
        /// <summary>
        /// Gets the SDK's unity container.
        /// </summary>
        /// <returns>Unity container.</returns>
        public IUnityContainer Container { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SdkUnityContainer"/> class.
        /// </summary>
        public SdkUnityContainer()
        {
            // The container must exist before either registration method runs, because both write
            // straight into Container; these protected methods are not virtual, so the constructor
            // always runs exactly these two.
            Container = new UnityContainer();
            
            // Unity resolves lazily: constructor arguments are looked up at Resolve time, not
            // here. The order of these two calls, and of the lines inside them, does not decide
            // whether a dependency is found. A missing mapping only fails when something needing
            // it is resolved. Registering the same interface twice without a name would replace
            // the earlier default mapping.
            RegisterSharedServices();
            // Despite its name, this pass also maps card reader protocol, Bluetooth, geolocation,
            // WMI, application and device information types, not only the web API layer.
            RegisterApiServices();
        }

        /// <summary>
        /// Registers shared services.
        /// </summary>
        protected void RegisterSharedServices()
        {
            // Api Configuration
            Container.RegisterType<IServiceConfiguration, ServiceConfiguration>(
                new ContainerControlledLifetimeManager());

            // Date
            Container.RegisterType<IClock, Clock>(
                new ContainerControlledLifetimeManager());

            // Logging
            Container.RegisterType<ILoggerProvider, LoggerProviderSystemDiagnostics>(
                new ContainerControlledLifetimeManager());

            // The interface carries its full namespace so the mapping binds the SDK's own
            // diagnostics ILogger and no other type of that name from the imported namespaces.
            // Logger is a singleton, like its provider, so every consumer receives the same logger
            // instance.
            Container.RegisterType<TorveRix.Sdk.Shared.Diagnostics.ILogger, Logger>(
                new ContainerControlledLifetimeManager());

            // Device
            // Serial port
            Container.RegisterType<ISerialDeviceFacade, SerialDeviceFacade>(
                new ContainerControlledLifetimeManager());

            // Device information
            Container.RegisterType<IDeviceInformationFacade, DeviceInformationFacade>(
                new ContainerControlledLifetimeManager());
        }

        /// <summary>
        /// Registers API services.
        /// </summary>
        protected void RegisterApiServices()
        {
            // Authentication
            Container.RegisterType<IAuthenticationRequestMapper, AuthenticationRequestMapper>(
                new ContainerControlledLifetimeManager());

            // Like nearly every mapper below, this one is a singleton: a single instance per
            // container is created on first resolve and handed to every consumer. Any field a
            // mapper keeps is therefore shared by all services that use it.
            Container.RegisterType<IPersonalProfileResponseMapper, PersonalProfileResponseMapper>(
                new ContainerControlledLifetimeManager());

            Container.RegisterType<IMerchantProfileResponseMapper, MerchantProfileResponseMapper>(
                new ContainerControlledLifetimeManager());

            Container.RegisterType<IProfileResponseMapper, ProfileResponseMapper>(
                new ContainerControlledLifetimeManager());

            // The OAuth token mapper is also container-wide, so all authentication work in one
            // container goes through the same instance.
            Container.RegisterType<IOAuthAccessTokenMapper, OAuthAccessTokenMapper>(
                new ContainerControlledLifetimeManager());

            // User
            Container.RegisterType<IGetProfileIncludeMapper, GetProfileIncludeMapper>(
                new ContainerControlledLifetimeManager());

            // Transaction
            Container.RegisterType<IGeoCoordinateMapper, GeoCoordinateMapper>(
                new ContainerControlledLifetimeManager());

            // The history request and response mappers are separate registrations with separate
            // singletons, one for each direction of the history call.
            Container.RegisterType<IGetHistoryRequestMapper, GetHistoryRequestMapper>(
                new ContainerControlledLifetimeManager());

            Container.RegisterType<IGetHistoryResponseMapper, GetHistoryResponseMapper>(
                new ContainerControlledLifetimeManager());

            Container.RegisterType<ITransactionPaymentTypeMapper, TransactionPaymentTypeMapper>(
                new ContainerControlledLifetimeManager());

            Container.RegisterType<ITransactionStatusMapper, TransactionStatusMapper>(
                new ContainerControlledLifetimeManager());

            Container.RegisterType<ITransactionTypeMapper, TransactionTypeMapper>(
                new ContainerControlledLifetimeManager());

            // The card type, payout plan and payout type mappers follow the same container-wide
            // lifetime as the other transaction mappers.
            Container.RegisterType<ICardTypeMapper, CardTypeMapper>(
                new ContainerControlledLifetimeManager());

            Container.RegisterType<ITransactionPayoutPlanMapper, TransactionPayoutPlanMapper>(
                new ContainerControlledLifetimeManager());

            Container.RegisterType<ITransactionPayoutTypeMapper, TransactionPayoutTypeMapper>(
                new ContainerControlledLifetimeManager());

            // Api client
            Container.RegisterType<IApiClient, ApiClient>(
                new ContainerControlledLifetimeManager());

            // The authentication, user and transaction services are singletons, so each lives as
            // long as the container. Whatever session data one of them holds is shared by every
            // facade that resolves it.
            Container.RegisterType<IAuthenticationService, AuthenticationService>(
                new ContainerControlledLifetimeManager());

            Container.RegisterType<IUserService, UserService>(
                new ContainerControlledLifetimeManager());

            Container.RegisterType<ITransactionService, TransactionService>(
                new ContainerControlledLifetimeManager());

            // The details mappers, from here through the VAT rate mapper, are all singletons
            // resolved only when a dependent service or facade is first built.
            Container.RegisterType<IGetDetailsRequestMapper, GetDetailsRequestMapper>(
                new ContainerControlledLifetimeManager());

            Container.RegisterType<ITransactionCardMapper, TransactionCardMapper>(
                new ContainerControlledLifetimeManager());

            Container.RegisterType<ITransactionDetailsEventMapper, TransactionDetailsEventMapper>(
                new ContainerControlledLifetimeManager());

            Container.RegisterType<ITransactionDetailsMapper, TransactionDetailsMapper>(
                new ContainerControlledLifetimeManager());

            Container.RegisterType<ITransactionElvAccountMapper, TransactionElvAccountMapper>(
                new ContainerControlledLifetimeManager());

            Container.RegisterType<ITransactionEventMapper, TransactionEventMapper>(
                new ContainerControlledLifetimeManager());

            Container.RegisterType<ITransactionLinkMapper, TransactionLinkMapper>(
                new ContainerControlledLifetimeManager());

            Container.RegisterType<ITransactionLocationMapper, TransactionLocationMapper>(
                new ContainerControlledLifetimeManager());

            Container.RegisterType<ITransactionProductMapper, TransactionProductMapper>(
                new ContainerControlledLifetimeManager());

            Container.RegisterType<ITransactionVatRateMapper, TransactionVatRateMapper>(
                new ContainerControlledLifetimeManager());

            // The account, address, bank account, VAT, signup and one-time-token response mappers
            // are registered with the same container-wide lifetime as the others.
            Container.RegisterType<IAccountProfileResponseMapper, AccountProfileResponseMapper>(
                new ContainerControlledLifetimeManager());

            Container.RegisterType<IMerchantAddressResponseMapper, MerchantAddressResponseMapper>(
                new ContainerControlledLifetimeManager());

            Container.RegisterType<IMerchantProfileBankAccountResponseMapper, MerchantProfileBankAccountResponseMapper>(
                new ContainerControlledLifetimeManager());

            Container.RegisterType<IVatRateResponseMapper, VatRateResponseMapper>(
                new ContainerControlledLifetimeManager());

            Container.RegisterType<ISignupFlowResponseMapper, SignupFlowResponseMapper>(
                new ContainerControlledLifetimeManager());

            Container.RegisterType<IOneTimeTokenResponseMapper, OneTimeTokenResponseMapper>(
                new ContainerControlledLifetimeManager());

            // The facades receive the services and mappers registered elsewhere in these methods,
            // injected by the container into their constructors when each facade is first
            // resolved.
            Container.RegisterType<IUserServiceFacade, UserServiceFacade>(
                new ContainerControlledLifetimeManager());

            Container.RegisterType<IAuthenticationServiceFacade, AuthenticationServiceFacade>(
                new ContainerControlledLifetimeManager());

            Container.RegisterType<ITransactionServiceFacade, TransactionServiceFacade>(
                new ContainerControlledLifetimeManager());

            // TransactionServiceFacade is mapped a second time, under
            // ITransactionServiceFacadeInternal, so code asking for either interface gets that
            // class. Each mapping has its own lifetime manager object passed in.
            Container.RegisterType<ITransactionServiceFacadeInternal, TransactionServiceFacade>(
                new ContainerControlledLifetimeManager());

            // Device
            Container.RegisterType<ICardReaderFacade, CardReaderFacade>(
                new ContainerControlledLifetimeManager());

            // The card payment facade is container-wide, so all callers that resolve it share one
            // facade.
            Container.RegisterType<ICardPaymentFacade, CardPaymentFacade>(
                new ContainerControlledLifetimeManager());

            // The cash transaction response mapper is grouped with device types but uses the same
            // singleton lifetime as the other mappers.
            Container.RegisterType<ICashTransactionResponseMapper, CashTransactionResponseMapper>(
                new ContainerControlledLifetimeManager());

            // From Crc16 through the unsolicited message converter, every protocol helper is a
            // singleton. A value they keep between calls would be seen by every reader that uses
            // them.
            Container.RegisterType<ICrc16, Crc16>(
                new ContainerControlledLifetimeManager());

            Container.RegisterType<IBigEndianConverter, BigEndianConverter>(
                new ContainerControlledLifetimeManager());

            Container.RegisterType<ITlvTagParser, TlvTagParser>(
                new ContainerControlledLifetimeManager());

            Container.RegisterType<ITlvTemplateParser, TlvTemplateParser>(
                new ContainerControlledLifetimeManager());

            // The base, generic and unprotected command converters are three separate mappings,
            // each yielding its own single instance.
            Container.RegisterType<IBaseCommandConverter, BaseCommandConverter>(
                new ContainerControlledLifetimeManager());

            Container.RegisterType<IGenericCommandConverter, GenericCommandConverter>(
                new ContainerControlledLifetimeManager());

            Container.RegisterType<IUnprotectedCommandConverter, UnprotectedCommandConverter>(
                new ContainerControlledLifetimeManager());

            Container.RegisterType<IGenericResponseParser, GenericResponseParser>(
                new ContainerControlledLifetimeManager());

            // The card status, device info and unsolicited message converters each get one shared
            // instance.
            Container.RegisterType<ICardStatusResponseConverter, CardStatusResponseConverter>(
                new ContainerControlledLifetimeManager());

            Container.RegisterType<IDeviceInfoResponseConverter, DeviceInfoResponseConverter>(
                new ContainerControlledLifetimeManager());

            Container.RegisterType<IUnsolicitedMessageResponseConverter, UnsolicitedMessageResponseConverter>(
                new ContainerControlledLifetimeManager());

            // The reader finder is one shared instance for the whole container.
            Container.RegisterType<IReaderFinder, ReaderFinder>(
                new ContainerControlledLifetimeManager());

            // No lifetime manager is given, so Unity's default transient lifetime applies: every
            // resolve of IUsbConnection constructs a new UsbConnection. Unity neither keeps nor
            // disposes transient instances, so whoever resolves one owns it and must release it.
            Container.RegisterType<IUsbConnection, UsbConnection>();

            // Unlike the transient connection above, the connection factory is one shared instance
            // per container.
            Container.RegisterType<IConnectionFactory, ConnectionFactory>(
                new ContainerControlledLifetimeManager());

            // AirReader is transient as well, so two resolves of IAirReader give two independent
            // reader objects. The ReaderFactory registered next, by contrast, is a singleton.
            Container.RegisterType<IAirReader, AirReader>();

            Container.RegisterType<IReaderFactory, ReaderFactory>(
                new ContainerControlledLifetimeManager());

            // The Bluetooth LE device facade is shared, while the GATT connection and reader
            // service registered after it are not.
            Container.RegisterType<IBluetoothLeDeviceFacade, BluetoothLeDeviceFacade>(
                new ContainerControlledLifetimeManager());

            // Both the GATT connection and the GATT reader service are transient. Each resolve
            // returns a fresh object that the container will not dispose.
            Container.RegisterType<IBluetoothGattConnection, BluetoothGattConnection>();

            Container.RegisterType<IGattReaderService, GattReaderService>();

            // The GATT device service facade returns to the container-wide lifetime.
            Container.RegisterType<IGattDeviceServiceFacade, GattDeviceServiceFacade>(
                new ContainerControlledLifetimeManager());

            // InjectionConstructor makes Unity call the GeoCoordinateWatcher constructor that
            // takes a GeoPositionAccuracy, passing High, instead of choosing a constructor itself.
            // With no lifetime manager, each resolve creates a new watcher. IGeoPositionWatcher
            // here is the alias for the System.Device.Location generic interface over
            // GeoCoordinate.
            Container.RegisterType<IGeoPositionWatcher, GeoCoordinateWatcher>(
                new InjectionConstructor(GeoPositionAccuracy.High));

            Container.RegisterType<ITransactionGatewayService, TransactionGatewayService>(
                new ContainerControlledLifetimeManager());

            // The JSON-RPC service and the transaction gateway service are each one shared
            // instance.
            Container.RegisterType<IJsonRpcService, JsonRpcService>(
                new ContainerControlledLifetimeManager());

            Container.RegisterType<IGuidFacade, GuidFacade>(
                new ContainerControlledLifetimeManager());

            // The geolocation service is a singleton, although the watchers it may resolve are
            // transient.
            Container.RegisterType<IGeoLocationService, GeoLocationService>(
                new ContainerControlledLifetimeManager());

            Container.RegisterType<IGeoLocationRequestMapper, GeoLocationRequestMapper>(
                new ContainerControlledLifetimeManager());

            // The device information, environment, WMI and management class types are singletons,
            // so system queries all run through single shared objects.
            Container.RegisterType<IDeviceInformationService, DeviceInformationService>(
                new ContainerControlledLifetimeManager());

            Container.RegisterType<ISystemEnvironmentFacade, SystemEnvironmentFacade>(
                new ContainerControlledLifetimeManager());

            Container.RegisterType<IWmiService, WmiService>(
                new ContainerControlledLifetimeManager());

            Container.RegisterType<IManagementClassFacade, ManagementClassFacade>(
                new ContainerControlledLifetimeManager());

            Container.RegisterType<IDeviceInformationRequestMapper, DeviceInformationRequestMapper>(
                new ContainerControlledLifetimeManager());

            Container.RegisterType<IApplicationInformationRequestMapper, ApplicationInformationRequestMapper>(
                new ContainerControlledLifetimeManager());

            // The application information service and its assembly and process facades are shared
            // instances.
            Container.RegisterType<IApplicationInformationService, ApplicationInformationService>(
                new ContainerControlledLifetimeManager());

            Container.RegisterType<IAssemblyFacade, AssemblyFacade>(
                new ContainerControlledLifetimeManager());

            Container.RegisterType<IProcessFacade, ProcessFacade>(
                new ContainerControlledLifetimeManager());

            Container.RegisterType<ICardReaderInformationService, CardReaderInformationService>(
                new ContainerControlledLifetimeManager());

            // The checkout request, custom item, payment type and checkout response mappers are
            // container-wide like the rest.
            Container.RegisterType<ICheckoutRequestMapper, CheckoutRequestMapper>(
                new ContainerControlledLifetimeManager());

            Container.RegisterType<ICustomItemMapper, CustomItemMapper>(
                new ContainerControlledLifetimeManager());

            Container.RegisterType<IPaymentTypeMapper, PaymentTypeMapper>(
                new ContainerControlledLifetimeManager());

            Container.RegisterType<ICheckoutResponseMapper, CheckoutResponseMapper>(
                new ContainerControlledLifetimeManager());

            // The UUID generator is a singleton, so every consumer in one container works with the
            // same generator instance.
            Container.RegisterType<IDeviceInformationUuidGenerator, DeviceInformationUuidGenerator>(
                new ContainerControlledLifetimeManager());

            Container.RegisterType<INetworkAdapterService, NetworkAdapterService>(
                new ContainerControlledLifetimeManager());

            Container.RegisterType<IHashAlgorithmFacade, HashAlgorithmFacade>(
                new ContainerControlledLifetimeManager());

            // The start, start reader, transaction command and command response mappers are each
            // registered once as singletons.
            Container.RegisterType<IStartResponseMapper, StartResponseMapper>(
                new ContainerControlledLifetimeManager());

            Container.RegisterType<IStartReaderResponseMapper, StartReaderResponseMapper>(
                new ContainerControlledLifetimeManager());

            Container.RegisterType<ITransactionCommandResponseMapper, TransactionCommandResponseMapper>(
                new ContainerControlledLifetimeManager());

            Container.RegisterType<ICommandResponseMapper, CommandResponseMapper>(
                new ContainerControlledLifetimeManager());

            // The EMV payment step types are singletons: payment, card wait, sending responses and
            // sending a signature. Any state one of them holds after a payment is still present
            // when the next payment resolves it.
            Container.RegisterType<IEmvPayment, EmvPayment>(
                new ContainerControlledLifetimeManager());

            Container.RegisterType<IEmvPaymentCardWait, EmvPaymentCardWait>(
                new ContainerControlledLifetimeManager());

            Container.RegisterType<IEmvPaymentSendResponses, EmvPaymentSendResponses>(
                new ContainerControlledLifetimeManager());

            Container.RegisterType<IEmvPaymentSendSignature, EmvPaymentSendSignature>(
                new ContainerControlledLifetimeManager());

            // The signature gesture and signature mappers close the list with the same singleton
            // lifetime.
            Container.RegisterType<ITransactionSignatureGestureMapper, TransactionSignatureGestureMapper>(
                new ContainerControlledLifetimeManager());

            Container.RegisterType<ITransactionSignatureMapper, TransactionSignatureMapper>(
                new ContainerControlledLifetimeManager());
        }

        /// <summary>
        /// Disposes the container. 
        /// </summary>
        public void Dispose()
        {
            // Disposing the Unity container also disposes the IDisposable objects it created under
            // ContainerControlledLifetimeManager. Transient objects resolved earlier were never
            // tracked, so they stay with whoever holds them.
            Container.Dispose();
            // Clearing the property drops the reference to the disposed container. Afterwards
            // Container reads as null, so this wrapper cannot resolve anything again.
            Container = null;            
        }    
    }
}
