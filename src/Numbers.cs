/*
 * Formats a count of seconds by its largest unit, showing at most day, hour and minute; e.g. 3725
 * gives "1H 2M" and 90061 gives "1D 1H 1M".
 */
using UnityEngine;

public class Numbers : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public static string SecToString(int sec)
	{
		string str = "";
		int NO_OF_SEC_IN_DAY = 60 * 60 * 24;
		int NO_OF_SEC_IN_HOUR = 60 * 60;
		int NO_OF_SEC_IN_MIN = 60;
		int remSec = sec;
		int day = remSec / NO_OF_SEC_IN_DAY;
		if (day > 0) 
		{
			remSec -= day*NO_OF_SEC_IN_DAY;
			
		}
		int hour = remSec / NO_OF_SEC_IN_HOUR;
		if (hour > 0) 
		{
			remSec -= hour*NO_OF_SEC_IN_HOUR;
			
		}
		int minute = remSec / NO_OF_SEC_IN_MIN;
		if (minute > 0) 
		{
			remSec -= minute*NO_OF_SEC_IN_MIN;
			
		}
		
		
		
		if (day > 0) 
		{
			// With zero hours the minutes still show, e.g. 86460 gives "1D 0H 1M".
			str = day.ToString() + "D " + (hour != 0 || minute != 0 ? hour.ToString() + "H " + minute.ToString() + "M" : string.Empty);
		}
		else if(hour>0)
		{
			str = hour.ToString() + "H " + (minute != 0 ? minute.ToString() + "M" : string.Empty);
		}
		else if(minute>0)
		{
			str = minute.ToString() + "M " + (remSec != 0 ? remSec.ToString() + "S" : string.Empty);
		}
		else
		{
			// Zero gives "0S"; negative input never passes the > 0 checks and prints the raw
			// value, e.g. -90 gives "-90S".
			str = remSec.ToString()+"S";
		}
		return str;
	}
}
