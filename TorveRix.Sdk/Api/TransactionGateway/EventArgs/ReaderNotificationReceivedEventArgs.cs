/*
 * Carries one reader notification to handlers of the EMV payment's ReaderNotificationReceived
 * event; SDK code alone sets the value, once.
 */
using System;
using TorveRix.Sdk.Shared;

namespace TorveRix.Sdk.Api.TransactionGateway.EventArgs
{
    public sealed class ReaderNotificationReceivedEventArgs : System.EventArgs
    {
        public ReaderNotification Notification { get; }

        internal ReaderNotificationReceivedEventArgs(ReaderNotification notification)
        {
            Notification = notification;
        }
    }
}
