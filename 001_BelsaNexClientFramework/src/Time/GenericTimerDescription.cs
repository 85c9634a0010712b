/*
 * Fixed timer description: both getters ignore the timer passed in and return the constructor's
 * name and description, so one instance can describe any number of timers.
 */
namespace BelsaNex.ClientFramework.Time
{
  public class GenericTimerDescription : ITimerDescription
  {
    readonly string timerName;
    readonly string timerDescription;

    public GenericTimerDescription(string timerName, string timerDescription)
    {
      this.timerName = timerName;
      this.timerDescription = timerDescription;
    }

    public string GetTimerActionName(ITimer timer)
    {
      return timerName;
    }

    public string GetTimerActionDescription(ITimer timer)
    {
      return timerDescription;
    }
  }
}
