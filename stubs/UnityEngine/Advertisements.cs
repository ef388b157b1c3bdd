// Stand-in for the ad service, not the service: Show plays nothing and hands the callback the
// outcome that the host set, Finished unless set otherwise.
using System;

namespace UnityEngine.Advertisements
{
  public enum ShowResult { Failed, Skipped, Finished }

  public class ShowOptions
  {
    public Action<ShowResult> resultCallback { get; set; }
  }

  public static class Advertisement
  {
    /// <summary>Host side: the outcome of the next videos.</summary>
    public static ShowResult result = ShowResult.Finished;

    public static void Show(string placementId, ShowOptions options) => options.resultCallback?.Invoke(result);
  }
}
