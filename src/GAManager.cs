/*
 * Forwards business, design and error events to the GA API. Each method returns before the call
 * when UserPrefs.isAmazonBuild is set, so that build sends no analytics events.
 */
using UnityEngine;

public class GAManager : SingeltonBase<GAManager>
{

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void LogBusinessEvent(string eventName, string currency, int price)
    {
		if (UserPrefs.isAmazonBuild)
		{
			return;
		}
        GA.API.Business.NewEvent(eventName, currency, price);
    }
    public void LogDesignEvent(string eventName)
    {
		if (UserPrefs.isAmazonBuild)
		{
			return;
		}
        GA.API.Design.NewEvent(eventName);
    }
    public void LogErrorEvent(GA_Error.SeverityType severityType, string error)
    {
		if (UserPrefs.isAmazonBuild)
		{
			return;
		}
        GA.API.Error.NewEvent(severityType, error);
    }
}
