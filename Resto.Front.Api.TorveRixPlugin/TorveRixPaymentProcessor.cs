/*
 * Takes card payments and refunds for the front-office host through the card SDK held in the
 * plugin's static service. Pay makes sure a session exists, builds a CheckoutRequest from the sum
 * and the order's donations, runs the SDK reader payment on the thread pool and blocks until it
 * ends. It then stores the response as rollback data. ReturnPayment, which EmergencyCancelPayment
 * calls directly, reads that data back, looks the transaction up over REST to get its id and posts
 * a refund. The vm field is set only while Pay or ReturnPayment runs, so SDK status events can
 * update the progress bar. Every failure reaches the host as a PaymentActionFailedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Resto.Front.Api.Data.Organization;
using Resto.Front.Api.Data.Payments;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Security;
using Resto.Front.Api;
using Resto.Front.Api.Exceptions;
using Resto.Front.Api.UI;
using TorveRix.Sdk.Api.Authentication.OAuth;
using TorveRix.Sdk.Api.Emv;
using TorveRix.Sdk.Api.Emv.Dto;
using TorveRix.Sdk.Api.TransactionGateway.Dto;
using TorveRix.Sdk.Api.TransactionGateway.EventArgs;
using System.Threading;
using System.Threading.Tasks;
using System.Net;
using System.Text;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Resto.Front.Api.Extensions;

namespace Resto.Front.Api.TorveRixPlugin
{
    /// <summary>
    /// PAYMENT SYSTEM PROCESSOR
    /// Обработчик платежей картой
    /// </summary>
    public sealed class TorveRixPaymentProcessor : MarshalByRefObject, IExternalPaymentProcessor, IDisposable
    {
        public override object InitializeLifetimeService()
        {
            return null; // Object will live forever if remoted
        }

        /// <summary>
        /// Returned through PaymentSystemKey and PaymentSystemName. The plugin logs both when
        /// registration is refused.
        /// </summary>
        private const string paymentSystemKey = "TorveRix";
        private const string paymentSystemName = "TorveRix";

        /// <summary>
        /// Shared with PaymentStatusChanged, which SDK events invoke. It is non-null only between
        /// the start of Pay or ReturnPayment and their finally blocks.
        /// </summary>
        private IViewManager vm;
        private Semaphore payment = new Semaphore(0, 1);

        private readonly Stack<IDisposable> subscriptions =
                new Stack<IDisposable>();

        /// <summary>
        /// Hooks three event handlers into the static service's CardPayment.
        /// TorveRixPlugin.TorveRix must therefore already be created, which the plugin constructor
        /// does before building this processor.
        /// </summary>
        public TorveRixPaymentProcessor()
        {
            TorveRixPlugin.TorveRix.CardPayment.AssignCallbackFunctions(
                PaymentFinishing, PaymentReaderNotificationReceived, PaymentStatusChanged);
        }

        /// <summary>
        /// Status text reaches the screen only while a payment or return is in progress (vm set).
        /// Every status change is logged regardless.
        /// </summary>
        private void PaymentStatusChanged(object sender, PaymentStatusChangedEventArgs e)
        {
            if (vm != null)
            {
                vm.ChangeProgressBarMessage(e.StatusMessage);
            }

            PluginContext.Log.Info($"PaymentStatusChanged. Status: {e.Status}, StatusMessage: {e.StatusMessage}");
        }

        private void PaymentReaderNotificationReceived(object sender, ReaderNotificationReceivedEventArgs e)
        {
            PluginContext.Log.Info($"otificationReceived. Notification: {e.Notification}");
        }

        /// <summary>
        /// Logs the final SDK result only. The outcome Pay acts on comes from the awaited response,
        /// not from this event.
        /// </summary>
        private void PaymentFinishing(object sender, PaymentFinishingEventArgs e)
        {
            PluginContext.Log.Info("PaymentFinishing. Tx Code: " + e.Result.TransactionCode + ", Status: " + e.Result.Status + ", Message: " + e.Result.Message);
        }

        public string PaymentSystemKey { get { return paymentSystemKey; } }
        public string PaymentSystemName { get { return paymentSystemName; } }
        /// <summary>
        /// No extra data is gathered from the cashier before payment.
        /// </summary>
        public void CollectData(Guid orderId, Guid paymentTypeId, IUser cashier, IReceiptPrinter printer, IViewManager viewManager, IPaymentDataContext context) {  }

        /// <summary>
        /// Blocks the calling thread for the whole card interaction. It returns normally only when
        /// the service reports the status "receipt", and it has stored the response for a later
        /// refund.
        /// </summary>
        public void Pay(decimal sum, IOrder order, Guid paymentTypeId, Guid transactionId, IPointOfSale pointOfSale, IUser cashier, IOperationService operations, IReceiptPrinter printer, IViewManager viewManager, IPaymentDataContext context)
        {
            // Shared with the signature callback. Cancelling it stops the Wait below, and finally
            // cancels it once more after every outcome.
            CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();

            try
            {
                // Retries authentication synchronously when the startup attempt failed or has not
                // finished yet. A failed retry aborts the payment before any reader work.
                if (!TorveRixPlugin.TorveRixConnected)
                {
                    if (!TorveRixPlugin.Auth())
                    {
                        throw new PaymentActionFailedException("TorveRix: Impossible to process payment, unable to connect to server");
                    }
                    else
                    {
                        TorveRixPlugin.TorveRixConnected = true;
                    }
                }

                // Published so PaymentStatusChanged can show reader progress for this payment.
                vm = viewManager;

                // The decimal sum and donations are converted to double for the SDK. For example,
                // an order with donations of 1.50 and 0.50 sends a TipAmount of 2.0. The host's
                // transaction GUID travels as the request's TransactionId.
                var request = new CheckoutRequest
                {
                    StartTime = DateTimeOffset.Now,
                    Amount = (double)sum,
                    TipAmount = (double)order.Donations.Sum(a => a.Sum),
                    Currency = Properties.Settings.Default.Currency,
                    TransactionId = transactionId.ToString()
                };
                // The async SDK call runs on the thread pool and is waited on here. Its
                // continuations therefore do not need the blocked calling thread.
                var task = Task.Run(async () =>
                    await TorveRixPlugin.TorveRix.CardPayment.MakePaymentUsingDefaultUsbReaderAsync(new PaymentSignatureCallback(viewManager, cancellationTokenSource), cancellationTokenSource.Token, request));
                // If the cashier rejects the signature, the token is cancelled. Wait then throws
                // OperationCanceledException, which the general catch turns into a failure with
                // that exception's message.
                task.Wait(cancellationTokenSource.Token);

                var response = task.Result;
                // A missing response and the status "unknown" both yield the generic message
                // "Error".
                if (response == null || response.ProcessingStatus == "unknown")
                {
                    throw new PaymentActionFailedException("Error");
                }

                // Any status other than "receipt" counts as declined, and the service's own
                // message is shown to the cashier.
                if (response.ProcessingStatus != "receipt")
                {
                    throw new PaymentActionFailedException(response.ProcessingMessage);
                }

                PluginContext.Log.Info("Transaction started. Tx Code: " + response.TransactionCode + ", Status: " + response.ProcessingStatus + ", Message: " + response.ProcessingMessage);
                // ReturnPayment reads this back as StartCardTransactionResponse and needs its
                // TransactionCode to find the transaction.
                context.SetRollbackData(response);
            }
            catch (AggregateException ex)
            {
                PluginContext.Log.Info(ex.InnerException.ToString());
                throw new PaymentActionFailedException(ex.InnerException.Message);
            }
            catch (WebException ex)
            {
                PluginContext.Log.Error(ex.ToString());
                if (ex.Response != null)
                {
                    var responseStream = ex.Response.GetResponseStream();
                    if (responseStream != null)
                    {
                        using (var reader = new StreamReader(responseStream))
                        {
                            var responseText = reader.ReadToEnd();
                            PluginContext.Log.Info(responseText);
                            throw new PaymentActionFailedException(responseText);
                        }
                    }
                }
                else
                {
                    throw new PaymentActionFailedException(ex.Message);
                }

            }
            catch (PaymentActionFailedException ex)
            {
                PluginContext.Log.Error(ex.ToString());
                throw;
            }

            catch (ArgumentException)
            {
                throw new PaymentActionFailedException("Error");
            }
            catch (Exception ex)
            {
                PluginContext.Log.Error(ex.ToString());
                throw new PaymentActionFailedException(ex.Message);
            }
            finally
            {
                vm = null;
                cancellationTokenSource?.Cancel();
            }
            return;

        }

        /// <summary>
        /// Emergency cancellation uses the same lookup-and-refund path as a normal return.
        /// </summary>
        public void EmergencyCancelPayment(decimal sum, Guid? orderId, Guid paymentTypeId, Guid transactionId, IPointOfSale pointOfSale, IUser cashier, IReceiptPrinter printer, IViewManager viewManager, IPaymentDataContext context)
        {
            ReturnPayment(sum, orderId, paymentTypeId, transactionId, pointOfSale, cashier, printer, viewManager, context);
            return;
        }

        /// <summary>
        /// Refunds in two HTTP calls that share one WebClient and its bearer token. A GET to
        /// TransactionLookupUrl with the stored transaction code returns JSON whose "id" is read.
        /// That id is substituted into RefundUrl, and the serialised request is posted there.
        /// </summary>
        public void ReturnPayment(decimal sum, Guid? orderId, Guid paymentTypeId, Guid transactionId, IPointOfSale pointOfSale, IUser cashier, IReceiptPrinter printer, IViewManager viewManager, IPaymentDataContext context)
        {
            // Rollback data stored by Pay. Only TransactionCode is used from it.
            var response = context.GetRollbackData<StartCardTransactionResponse>();

            vm = viewManager;
            try
            {
                // Blocking on Result wraps token failures in AggregateException, which the first
                // catch unwraps.
                var token = TorveRixPlugin.TorveRix.Authentication.GetOAuthAccessTokenAsync().Result;
                using WebClient webClient = new WebClient()
                {
                    Encoding = UTF8Encoding.UTF8,
                    Headers = { ["Authorization"] = "Bearer " + token.AccessToken }
                };
                // Serialised as {"amount":0}. It is logged before the lookup and sent as the body
                // of the refund POST.
                var request = new
                {
                    amount = 0
                };
                var jsonStr = JsonConvert.SerializeObject(request);
                PluginContext.Log.Info(jsonStr);
                // The configured lookup URL ends with the transaction_code query key, so the code
                // is appended as its value.
                var url = Properties.Settings.Default.TransactionLookupUrl + response.TransactionCode;
                PluginContext.Log.Info(url);
                var responseText = webClient.DownloadString(url);
                PluginContext.Log.Info(responseText);
                var transaction = JObject.Parse(responseText);
                // A JSON root that is not an object, or a missing "id", throws here and ends in
                // the general catch.
                var txnId = transaction.GetValue("id").ToString();
                
                jsonStr = JsonConvert.SerializeObject(request);
                PluginContext.Log.Info(jsonStr);
                // Only the literal placeholder {txn_id} is replaced; the rest of the configured
                // URL is kept as is.
                url = Properties.Settings.Default.RefundUrl.Replace("{txn_id}", txnId);
                PluginContext.Log.Info(url);
                // UploadString sends the JSON body with the POST method.
                responseText = webClient.UploadString(url, jsonStr);
                PluginContext.Log.Info(responseText);
            }
            catch (AggregateException ex)
            {
                PluginContext.Log.Info(ex.InnerException.ToString());
                throw new PaymentActionFailedException(ex.InnerException.Message);
            }
            catch (WebException ex)
            {
                PluginContext.Log.Error(ex.ToString());
                if (ex.Response != null)
                {
                    var responseStream = ex.Response.GetResponseStream();
                    if (responseStream != null)
                    {
                        using (var reader = new StreamReader(responseStream))
                        {
                            var responseText = reader.ReadToEnd();
                            PluginContext.Log.Info(responseText);
                            throw new PaymentActionFailedException(responseText);
                        }
                    }
                }
                else
                {
                    throw new PaymentActionFailedException(ex.Message);
                }

            }
            catch (PaymentActionFailedException ex)
            {
                PluginContext.Log.Error(ex.ToString());
                throw;
            }

            catch (ArgumentException )
            {
                throw new PaymentActionFailedException("Error");
            }
            catch (Exception ex)
            {
                PluginContext.Log.Error(ex.ToString());
                throw new PaymentActionFailedException(ex.Message);
            }
            finally
            {
                // Clears the view reference whether the refund succeeded or not.
                vm = null;
            }

        }

        /// <summary>
        /// No action is taken after the host adds a payment item.
        /// </summary>
        public void OnPaymentAdded(IOrder order, IPaymentItem paymentItem, IUser cashier, IOperationService operationService, IReceiptPrinter printer, IViewManager viewManager, IPaymentDataContext context)
        {           
        }

        /// <summary>
        /// Returns false for every call, with no side effects.
        /// </summary>
        public bool OnPreliminaryPaymentEditing(IOrder order, IPaymentItem paymentItem, IUser cashier, IOperationService operationService, IReceiptPrinter printer, IViewManager viewManager, IPaymentDataContext context)
        {
            return false;
        }

        /// <summary>
        /// Releases the semaphore handle. Callbacks assigned in the constructor are not touched
        /// here.
        /// </summary>
        public void Dispose()
        {
            payment.Dispose();
        }

        /// <summary>
        /// A refund needs rollback data from an order's payment, so a refund without an order is
        /// refused.
        /// </summary>
        public void ReturnPaymentWithoutOrder(decimal sum, Guid paymentTypeId, IPointOfSale pointOfSale, IUser cashier, IReceiptPrinter printer, IViewManager viewManager)
        {
            throw new NotSupportedException();
        }
        
        /// <summary>
        /// No-op; silent payment is reported unavailable by CanPaySilently.
        /// </summary>
        public void PaySilently(decimal sum, Guid orderId, Guid paymentTypeId, Guid transactionId, IPointOfSale pointOfSale, IUser cashier, IReceiptPrinter printer, IPaymentDataContext context)
        {
        }

        public void EmergencyCancelPaymentSilently(decimal sum, Guid? orderId, Guid paymentTypeId, Guid transactionId, IPointOfSale pointOfSale, IUser cashier, IReceiptPrinter printer, IPaymentDataContext context)
        {
        }

        /// <summary>
        /// Reports silent payment unavailable for any sum and order.
        /// </summary>
        public bool CanPaySilently(decimal sum, Guid? orderId, Guid paymentTypeId, IPaymentDataContext context)
        {
            return false;
        }

        /// <summary>
        /// Answers the SDK's signature request by asking the cashier to confirm the customer's
        /// signature. A "no" cancels the token shared with Pay and returns a null signature. A
        /// "yes" returns a fixed gesture: version 2, one try, stroke width 4, and six points on the
        /// line Y = 5 with X running from 3 to 8, each 4 time units after the previous one.
        /// </summary>
        private class PaymentSignatureCallback : IEmvPaymentSignatureCallback
        {
            private CancellationTokenSource _cancellationTokenSource;
            /// <summary>
            /// Captured per payment, independent of the processor's vm field, which finally blocks
            /// clear.
            /// </summary>
            private IViewManager vm;

            public PaymentSignatureCallback(IViewManager vm, CancellationTokenSource cancellationTokenSource)
            {
                _cancellationTokenSource = cancellationTokenSource;
                this.vm = vm;
            }

            public Task<TransactionSignature> GetSignature()
            {
                if(!vm.ShowYesNoPopup("Signature verification", "Is signature correct?"))
                {
                    // Cancelling here makes Pay's Wait throw, so the payment ends as failed.
                    _cancellationTokenSource.Cancel();
                    return Task.FromResult<TransactionSignature>(null);
                }
                return Task.FromResult(new TransactionSignature
                {
                    Version = 2,
                    Tries = 1,
                    StrokeWidth = 4,
                    Time = 0,
                    Gesture = new List<TransactionSignaturePoint>
                    {
                        new TransactionSignaturePoint
                        {
                            TimeDelta = 4,
                            X = 3,
                            Y = 5
                        },
                        new TransactionSignaturePoint
                        {
                            TimeDelta = 4,
                            X = 4,
                            Y = 5
                        },
                        new TransactionSignaturePoint
                        {
                            TimeDelta = 4,
                            X = 5,
                            Y = 5
                        },
                        new TransactionSignaturePoint
                        {
                            TimeDelta = 4,
                            X = 6,
                            Y = 5
                        },
                        new TransactionSignaturePoint
                        {
                            TimeDelta = 4,
                            X = 7,
                            Y = 5
                        },
                        new TransactionSignaturePoint
                        {
                            TimeDelta = 4,
                            X = 8,
                            Y = 5
                        },
                    }
                });
            }
        }
    }
}
