/*
 * Front-office plugin entry point. The constructor checks the OS product name, creates the static
 * card service, registers the payment processor and authenticates on a background task. That
 * task's result sets TorveRixConnected, which Pay checks before taking a card. Auth builds OAuth
 * credentials and an affiliate pair from application settings, blocks until the SDK finishes
 * authenticating, and reports success or failure as a host message. Dispose unwinds registrations
 * in reverse order.
 */
using System;
using Resto.Front.Api.Attributes;
using Resto.Front.Api.TorveRixPlugin.Properties;
using TorveRix.Sdk.Api.Authentication.OAuth;
using TorveRix.Sdk;
using Resto.Front.Api.Exceptions;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Win32;

namespace Resto.Front.Api.TorveRixPlugin
{
    /// <summary>
    /// Плагин для подключения TorveRix банковского терминала ver. 1.0.0.
    /// </summary>
    [PluginLicenseModuleId(21030718)
]    public class TorveRixPlugin : IFrontPlugin, IDisposable
    {
        /// <summary>
        /// Written by the startup authentication task and by Pay after a successful retry.
        /// </summary>
        public static bool TorveRixConnected { get; set; } = false;
        /// <summary>
        /// TorveRix сервис.
        /// </summary>
        public static TorveRixService TorveRix { get; set; }

        /// <summary>
        /// Left null when the OS check returns early, which Dispose checks for.
        /// </summary>
        private readonly Stack<IDisposable> subscriptions;

        public TorveRixPlugin()
        {
            // Returning here leaves the static service null and registers no payment system.
            if (!IsWindows10())
            {
                PluginContext.Log.Error("TorveRix: Unable to load plugin. Incompatible Windows version (should be Windows 10 Family)");
                PluginContext.Operations.AddErrorMessage("TorveRix: Unable to load plugin. Incompatible Windows version (should be Windows 10 Family)", "TorveRix");
                return;
            }
            // Must exist before the processor is built, because the processor's constructor
            // assigns its callbacks on this service.
            TorveRix = new TorveRixService();

            subscriptions = new Stack<IDisposable>();

            // Подключение платежной системы TorveRix, через РМС.            
            var eftPaymentProcessor = new TorveRixPaymentProcessor();

            PluginContext.Log.Info("TorveRixPlugin Payment Type Initialization started.");

            try
            {
                // The registration handle is kept so Dispose can undo it.
                subscriptions.Push(PluginContext.Operations.RegisterPaymentSystem(eftPaymentProcessor, false));
            }
            catch (LicenseRestrictionException ex)
            {
                PluginContext.Log.Warn(ex.Message);
                PluginContext.Shutdown("TorveRixPlugin: Unable to initialize plugin");
                return;
            }
            catch (PaymentSystemRegistrationException ex)
            {
                PluginContext.Log.WarnFormat("Payment system '{0}': '{1}' wasn't registered. Reason: {2}", eftPaymentProcessor.PaymentSystemKey, eftPaymentProcessor.PaymentSystemName, ex.Message);
                PluginContext.Shutdown("TorveRixPlugin: Unable to initialize plugin");
                return;
            }

            // Runs authentication off the constructor's thread so plugin start-up does not wait on
            // the network. Auth catches its own errors and reports them through its return value.
            Task.Run(() => {
                if (Auth())
                {
                    TorveRixConnected = true;
                }
                else
                {
                    TorveRixConnected = false;
                }
            });

            // Pushed last, so Dispose disposes the processor before the registration handle.
            subscriptions.Push(eftPaymentProcessor);

        }
        /// <summary>
        /// Called at startup and again from Pay when not connected. Any exception, including the
        /// wrapped one from Wait, ends as false with an error message in the host.
        /// </summary>
        public static bool Auth()
        {            
            try
            {
                var credentials = new OAuthCredentials(
                Properties.Settings.Default.ClientId,
                Properties.Settings.Default.ClientSecret,
                Properties.Settings.Default.Username,
                Properties.Settings.Default.Password
                );
                credentials.SetAffiliate(Properties.Settings.Default.Application, Properties.Settings.Default.Key);
                // Wait wraps SDK failures in AggregateException, which the catch below handles
                // like any other error.
                Task.Run(async () => await TorveRix.Authentication.AuthenticateAsync(credentials)).Wait();
                PluginContext.Operations.AddNotificationMessage("TorveRix: Auth success", "TorveRix");
                return true;
            }
            catch (Exception ex)
            {
                PluginContext.Operations.AddErrorMessage("TorveRix: Auth error", "TorveRix");
                PluginContext.Log.Error(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Pops in reverse push order, so the processor is disposed before the payment system
        /// registration.
        /// </summary>
        public void Dispose()
        {
            while (subscriptions != null && subscriptions.Count > 0)
            {
                subscriptions.Pop().Dispose();
            }
        }

        /// <summary>
        /// Reads ProductName from the machine's CurrentVersion key. Any name starting with "Windows
        /// 10" passes. A missing key or value throws instead of returning false.
        /// </summary>
        private static bool IsWindows10()
        {
            using var reg = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion");
            var productName = (string)reg.GetValue("ProductName");

            return productName.StartsWith("Windows 10");
        }
    }
}
