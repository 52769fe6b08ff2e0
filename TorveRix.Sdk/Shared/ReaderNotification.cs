/*
 * Public enum of five reader notifications numbered 1 to 5, covering PIN entry and contactless tap
 * events.
 */
namespace TorveRix.Sdk.Shared {
    public enum ReaderNotification {
        EnterPin = 1,
        ContactlessPerformSecondTap = 2,
        ContactlessCardCollisionDetected = 3,
        ContactlessCardCollisionSolved = 4,
        ContactlessCardNotReadTryAgain = 5
    }
}
