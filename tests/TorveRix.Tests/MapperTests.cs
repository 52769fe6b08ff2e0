/*
 * Checks the SDK mappers that translate between SDK-facing DTOs and the JSON gateway types,
 * without any server. Enum mappers are tested in both directions: lists become upper-case
 * underscored strings, and parsing returns null for unrecognised or null input. Other tests cover
 * how signatures, reader command lists, geo-location and checkout requests are reshaped, including
 * how missing input turns into null or empty results rather than errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TorveRix.Sdk.Api.Transaction.Dto;
using TorveRix.Sdk.Api.Transaction.Mapper;
using TorveRix.Sdk.Api.TransactionGateway.Dto;
using TorveRix.Sdk.Api.TransactionGateway.Json.Command;
using TorveRix.Sdk.Api.TransactionGateway.Json.Transaction;
using TorveRix.Sdk.Api.TransactionGateway.Mapper;
using Xunit;

namespace TorveRix.Tests
{
    public class MapperTests
    {
        [Fact]
        public void StatusStrings()
        {
            var mapper = new TransactionStatusMapper();

            // List output keeps the input order, with each enum value written in underscored upper
            // case.
            Assert.Equal(new[] { "PAID_OUT", "CHARGE_BACK" }, mapper.ListToString(new List<TransactionStatus> { TransactionStatus.PaidOut, TransactionStatus.ChargeBack }));
            Assert.Equal(TransactionStatus.Refunded, mapper.FromString("refunded"));
            // An unrecognised string maps to null rather than throwing.
            Assert.Null(mapper.FromString("PENDING"));
        }

        [Fact]
        public void TypeStrings()
        {
            var mapper = new TransactionTypeMapper();

            Assert.Equal(new[] { "CHARGE_BACK", "PAYOUT" }, mapper.ListToString(new List<TransactionType> { TransactionType.ChargeBack, TransactionType.Payout }));
            // Parsing ignores case: "Refund" here and "refunded" above both match.
            Assert.Equal(TransactionType.Refund, mapper.FromString("Refund"));
        }

        [Fact]
        public void PaymentTypeStrings()
        {
            var mapper = new TransactionPaymentTypeMapper();

            Assert.Equal(new[] { "BITCOIN", "MOTO" }, mapper.ListToString(new List<TransactionPaymentType> { TransactionPaymentType.BitCoin, TransactionPaymentType.Moto }));
            Assert.Equal(TransactionPaymentType.Pos, mapper.FromString("pos"));
            // A null string also gives null instead of an exception.
            Assert.Null(mapper.FromString(null));
        }

        [Fact]
        public void SignatureGesturePointsBecomeXYTime()
        {
            // The gesture mapper is a settable property that ToApi uses for the points; the
            // null-signature test below runs without it.
            var mapper = new TransactionSignatureMapper { TransactionSignatureGestureMapper = new TransactionSignatureGestureMapper() };

            var request = mapper.ToApi(new TransactionSignature
            {
                Version = 1, Tries = 2, StrokeWidth = 3, Time = 900,
                Gesture = new List<TransactionSignaturePoint> { new TransactionSignaturePoint { X = 10, Y = 20, TimeDelta = 0 }, new TransactionSignaturePoint { X = 11, Y = 25, TimeDelta = 16 } }
            });

            // Each point becomes a three-element array in X, Y, TimeDelta order, e.g. the second
            // point gives { 11, 25, 16 }.
            Assert.Equal(new[] { new uint[] { 10, 20, 0 }, new uint[] { 11, 25, 16 } }, request.Gesture);
            Assert.Equal(2u, request.Tries);
        }

        [Fact]
        public void RejectedSignatureStaysNull()
        {
            // A null signature maps to null rather than to an empty request.
            Assert.Null(new TransactionSignatureMapper().ToApi(null));
        }

        [Fact]
        public void ProtectedCommandsTakeTheirTimeouts()
        {
            var commands = new TransactionCommandResponseMapper().FromApiReaderProtectedCommands(new TransactionResultReaderResponse
            {
                Requests = new List<byte[]> { new byte[] { 1 }, new byte[] { 2 } },
                SdkTimeouts = new List<int> { 5000 }
            });

            // Two requests but only one timeout: the first command gets 5000 and the one without a
            // matching timeout gets 0, while order and bytes are kept.
            Assert.Equal(new[] { 5000, 0 }, commands.Select(c => c.TimeoutMillis));
            Assert.Equal(new byte[] { 2 }, commands[1].Command);
        }

        [Fact]
        public void NoReaderGivesEmptyCommandCollections()
        {
            var mapper = new TransactionCommandResponseMapper();

            // A null reader response and one without request lists both give an empty collection,
            // not null.
            Assert.Empty(mapper.FromApiReaderProtectedCommands(null));
            Assert.Empty(mapper.FromApiReaderUnprotectedCommands(new TransactionResultReaderResponse()));
        }

        [Fact]
        public void UnprotectedCommandsKeepTheirKeys()
        {
            var commands = new TransactionCommandResponseMapper().FromApiUnprotectedCommands(new Dictionary<string, UnprotectedCommandResponse>
            {
                ["card_wait"] = new UnprotectedCommandResponse { Command = new byte[] { 7 }, TimeoutMillis = 30000 }
            });

            // The result is keyed by the input dictionary's keys, so "card_wait" can be looked up
            // and turned back into a CardReaderCommand with its bytes and timeout unchanged.
            var cardWait = new TransactionCommandResponseMapper().ToCardReaderCommand(commands["card_wait"]);
            Assert.Equal(new byte[] { 7 }, cardWait.Command);
            Assert.Equal(30000, cardWait.TimeoutMillis);
        }

        [Fact]
        public void NoLocationGivesAnEmptyLocation()
        {
            var location = new GeoLocationRequestMapper().FromGeoLocation(null);

            Assert.NotNull(location);
            // A null location still yields a non-null object, just with its fields such as
            // TimeStamp left empty.
            Assert.Null(location.TimeStamp);
        }

        [Fact]
        public void CheckoutAmountsAreInvariantStrings()
        {
            var mapper = new CheckoutRequestMapper { CustomItemMapper = new CustomItemMapper() };

            var request = mapper.ToApi(new CheckoutRequest
            {
                Amount = 12.5, TipAmount = 1, Currency = "GBP", TransactionId = "tx-1",
                StartTime = new DateTimeOffset(2024, 5, 6, 7, 8, 9, TimeSpan.FromHours(2)),
                CustomItems = new List<CustomItem> { new CustomItem { Title = "Tea", Quantity = 2, Amount = 6.25 } }
            });

            // Amounts become strings with two decimals and a point separator: 12.5 gives "12.50"
            // and 1 gives "1.00".
            Assert.Equal("12.50", request.Amount);
            Assert.Equal("1.00", request.TipAmount);
            // Tz is the offset of StartTime, so +2 hours gives "+02:00", and ClientStartTime is
            // the round-trip ("o") form of the full timestamp.
            Assert.Equal("+02:00", request.Tz);
            Assert.Equal("2024-05-06T07:08:09.0000000+02:00", request.ClientStartTime);
            Assert.Equal("6.25", request.CustomItems.Single().Amount);
        }
    }
}
