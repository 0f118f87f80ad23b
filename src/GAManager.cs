/*
 * Singleton wrapper around the GA.API event calls that survives scene loads. Each logging method
 * does nothing when Constants.isAmazonBuild is set; otherwise it passes its arguments unchanged to
 * the matching Business, Design or Error API.
 */
using UnityEngine;

public class GAManager : SingeltonBase<GAManager>
{
   private void Start()
    {
        DontDestroyOnLoad(this);
    }

    private void Update()
    {

    }

    public void LogBusinessEvent( string eventName, string currency, int price)
    {
        if (Constants.isAmazonBuild)
        {
        }
        else
        {
            GA.API.Business.NewEvent(eventName, currency, price);
        }
    }

    public void LogDesignEvent( string eventName)
    {
        if (Constants.isAmazonBuild)
        {
        }
        else
        {
            GA.API.Design.NewEvent(eventName);
        }
    }

    public void LogErrorEvent(GA_Error.SeverityType serverityType, string error)
    {
        if (Constants.isAmazonBuild)
        {
        }
        else
        {
            GA.API.Error.NewEvent(serverityType, error);
        }
    }
}
