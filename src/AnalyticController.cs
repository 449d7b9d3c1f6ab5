using UnityEngine;

/// <summary>
/// Writes the game's analytics events, each with its parameter, to the log.
/// </summary>
public class AnalyticController : BaseController
{
    public void LogEvent(string eventName, string parameterName = null, object parameterValue = null)
    {
        if (parameterName == null)
        {
            Debug.Log("Event: " + eventName);
        }
        else
        {
            Debug.Log("Event: " + eventName + " (" + parameterName + ": " + parameterValue + ")");
        }
    }
}
