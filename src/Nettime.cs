using System;

/// <summary>
/// The current time as text, for the save time (Player.currenttime) and the time between two
/// logins. The text is written in the current culture, so Convert.ToDateTime reads it back.
/// </summary>
public class Nettime
{
    private static Nettime _instance;

    public static Nettime Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new Nettime();
            }
            return _instance;
        }
    }

    public string readtimetodata()
    {
        return DateTime.Now.ToString();
    }

    public string savetimetodata()
    {
        return DateTime.Now.ToString();
    }
}
