/*
 * These tests check how ErrorUtils sorts Error values into retry, desync, client-safe, support,
 * HTTP and march groups, and how GetError maps numeric codes to the Error enum.
 */
using BelsaNex.ClientFramework.Net.Common;
using BelsaNex.ClientFramework.Utils;
using Xunit;

namespace BelsaNex.Tests
{
  public class ErrorUtilsTests
  {
    [Fact]
    public void ClassifiesServerErrors()
    {
      Assert.True(ErrorUtils.IsRetryError(Error.RetryRequest));
      Assert.False(ErrorUtils.IsDesyncError(Error.NetworkError));
      Assert.True(ErrorUtils.IsClientSafeError(Error.ItemNotFound));
      Assert.True(ErrorUtils.IsClientSafeError(Error.IosCheckFailure));
      Assert.False(ErrorUtils.IsDesyncError(Error.MarchBlocked));
      Assert.True(ErrorUtils.IsDesyncError(Error.CallHistoryLost));
      Assert.True(ErrorUtils.IsSupportError(Error.Suspended));
      Assert.False(ErrorUtils.IsSupportError(Error.Maintenance));
      Assert.True(ErrorUtils.IsHttpError(Error.HttpError_PageNotFound));
      Assert.False(ErrorUtils.IsHttpError(Error.FatalSyncError));
    }

    [Fact]
    public void MarchRangeIsClientSafeToItsEnd()
    {
      // The march group takes in 10100 through 10199, and its codes count as client-safe. 10200
      // falls outside it.
      Assert.True(ErrorUtils.IsMarchError((Error)10100));
      Assert.True(ErrorUtils.IsClientSafeError((Error)10199));
      Assert.False(ErrorUtils.IsMarchError((Error)10200));
    }

    [Fact]
    public void CodesMapToTheEnumAndUnknownOnesToFatalSyncError()
    {
      Assert.Equal(Error.Suspended, ErrorUtils.GetError(10098));
      // A code with no enum member of its own, here 10004, maps to FatalSyncError.
      Assert.Equal(Error.FatalSyncError, ErrorUtils.GetError(10004));
    }
  }
}
