// Stands in for the payment SDK of the YiJie pay channel (cannot be had): it answers as SDKMain does,
// never paid.

/// <summary>
/// The payment SDK of its pay channel, added by List_Top.
/// </summary>
public class YiJieMain : SDKMain {
}
