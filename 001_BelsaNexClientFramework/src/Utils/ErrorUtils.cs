/*
 * Sorts server Error codes into groups the client handles differently: retryable, HTTP, safe to
 * show the player, support-related, and march errors by numeric range. The groups overlap;
 * NetworkError is both retryable and support-related.
 */
using BelsaNex.ClientFramework.Log;
using BelsaNex.ClientFramework.Net.Common;
using System;

namespace BelsaNex.ClientFramework.Utils
{
  public static class ErrorUtils
  {
    public static bool IsDesyncError(Error error)
    {
      // Desync is the fallback: any error that is neither retryable nor client-safe counts as a
      // desync.
      return !IsRetryError(error)
        && !IsClientSafeError(error);
    }

    public static bool IsRetryError(Error error)
    {
      // Only these two codes are retryable.
      return error == Error.RetryRequest
        || error == Error.NetworkError;
    }

    public static bool IsHttpError(Error error)
    {
      switch (error)
      {
        case Error.HttpError_BadRequest:
        case Error.HttpError_Unauthorized:
        case Error.HttpError_Forbidden:
        case Error.HttpError_PageNotFound:
        case Error.HttpError_InternalServerError:
        case Error.HttpError_ServiceUnavailable:
        case Error.HttpError_GatewayTimeout:
          return true;
        default:
          return false;
      }
    }

    public static bool IsClientSafeError(Error error)
    {
      switch (error)
      {
        case Error.SecurityLimit:
        case Error.AllianceTagTaken:
        case Error.AllianceNameTaken:
        case Error.AllianceAlreadyInvited:
        case Error.AllianceInviteExpired:
        case Error.AllianceClosed:
        case Error.PlayerNameTaken:
        case Error.AllianceFull:
        case Error.ReceiptEmpty:
        case Error.ConnectCodeNotFound:
        case Error.SwearFilterFailure:
        case Error.UniqueIdClaimed:
        case Error.SaleNotFound:
        case Error.SaleExpired:
        case Error.SalePurchased:
        case Error.InvalidEmailAddress:
        case Error.ControlFailure:
        case Error.TargetHasRally:
        case Error.LookupNotFound:
        case Error.FacebookSessionExpired:
        case Error.IosCheckFailure:
        case Error.ItemNotFound:
          return true;
      }
      // Besides the codes listed above, any march error is client-safe.
      if (IsMarchError(error))
      {
        return true;
      }
      return false;
    }

    public static bool IsSupportError(Error error)
    {
      switch (error)
      {
        case Error.PlayerError:
        case Error.Suspended:
        case Error.ClientSteamNotConnected:
        case Error.NetworkError:
        case Error.NoRealmAvailable:
        case Error.PlayerStuckOnline:
          return true;
        default:
          return false;
      }
    }

    public static Error GetError(int errorCode)
    {
      // Codes with no Error member are logged and mapped to FatalSyncError instead of becoming an
      // undefined enum value.
      if (!Enum.IsDefined(typeof(Error), errorCode))
      {
        FrameworkLogger.Warning("Missing Error Enum Value: " + errorCode);
        return Error.FatalSyncError;
      }
      return (Error)errorCode;
    }

    public static bool IsMarchError(Error error)
    {
      int code = (int) error;
      // The range is 10100–10199 inclusive: 10150 is a march error, 10200 is not.
      return code >= 10100 && code < 10200;
    }
  }
}
