/*
 * Notification codes starting at 1 for EnterPin, each following member one higher, up to 5.
 */
namespace TorveRix.Sdk.Device.Protocol.Emv.Response
{
    internal enum UnsolicitedMessageNotification : int
    {
        EnterPin = 1,
        
        ContactlessPerformSecondTap,
        
        ContactlessCardCollisionDetected,
        
        ContactlessCardCollisionSolved,
        
        ContactlessCardNotReadTryAgain
    }
}
