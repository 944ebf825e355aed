// Stand-in for the Exact Online SDK's delegates (ExactOnline.Client.Sdk.Delegates): how the client
// asks its owner for the access token before each request.
namespace ExactOnline.Client.Sdk.Delegates
{
    /// <summary>
    /// Returns the access token to send with the next request.
    /// </summary>
    public delegate string AccessTokenDelegate();
}
