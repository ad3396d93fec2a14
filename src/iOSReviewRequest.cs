/// <summary>
/// Asks the store to show its review prompt.
/// </summary>
public static class iOSReviewRequest
{
    public static void Request()
    {
        UnityEngine.iOS.Device.RequestStoreReview();
    }
}
