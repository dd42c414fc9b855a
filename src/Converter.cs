/*
 * Static helpers that turn seconds, resource amounts and counts into short display strings, and
 * convert remaining time into a credit cost. Each formatter also stores its last result in a
 * static field shared by all callers.
 */
using UnityEngine;

public class Converter : MonoBehaviour 
{
    private static int CreditCost = 10;
    /// <summary>
    /// One hour; together with CreditCost, each started hour costs 10 credits.
    /// </summary>
    private static int timeIntervalCostInSeconds = 3600;
    
    private static string formattedTime;
    private static string formattedShipQueueTime;
    private static string formattedAmount;
    
    void Update () 
    {
    }
    
    public static string timeFormat(int time)
    {
        
        // Strictly above one day: 90061 s gives 1d:1h:1m with the seconds dropped, while exactly
        // 86400 s falls through to 24h:0m:0s.
        if (time > 24 * 3600)
        {
            int days = time / (3600 * 24);
            time = time % (3600 * 24);
            int hours = time / 3600;
            time = time % 3600;
            int minutes = time / 60;
            formattedTime =  days+ "d:" + hours + "h:" + minutes+"m" ;
        }
        else
        {
            int hours = time/ 3600;
            time = time % 3600;
            int minutes = time / 60;
            int seconds = time % 60;
            formattedTime = hours + "h:" + minutes + "m:" + seconds+"s";

        }
        
        return formattedTime;
    }
    
    public static string timeFormatForShipQueue(int time)
    {
        
        // Each of the three ranges keeps two units: 90061 s gives 1d:1h, 3725 s gives 1h:2m, and
        // 125 s gives 2m:5s.
        if (time >= 24 * 3600)
        {
            int days = time / (3600 * 24);
            time = time % (3600 * 24);
            int hours = time / 3600;
            formattedShipQueueTime =  days+ "d:" + hours + "h";
        }
       else  if (time >= 3600)
        {
            int hours = time/ 3600;
            time = time % 3600;
            int minutes = time / 60;
            formattedShipQueueTime = hours + "h:" + minutes + "m";
        }
        else
        {
            int minutes = time / 60;
            time = time % 60;
            formattedShipQueueTime =  minutes + "m:" + time + "s";

        }
        
        return formattedShipQueueTime;
    }

    public static string resourseFormat(int amount)
    {
        string amountInString = amount.ToString();
        // Length counts characters, including a minus sign; the last 3 or 6 digits are cut off,
        // not rounded, so 1234567 gives 1234k and 123456789 gives 123kk.
        if (amountInString.Length <= 6)
        {
            formattedAmount = amountInString;
        }
        else if (amountInString.Length > 6 && amountInString.Length <= 8)
        {
            formattedAmount = amountInString.Substring(0, amountInString.Length - 3) + "k";
        }
        else
        {
            formattedAmount = amountInString.Substring(0, amountInString.Length - 6) + "kk";
        }
        
        return formattedAmount;
    }
    
    public static int timeToCredit(int timeInSeconds)
    {
        // Rounds up to whole hours: 3601 s gives ceil(1.0003) = 2, so 20 credits, while 0 s gives
        // 0.
        int amount = Mathf.CeilToInt((float)timeInSeconds / timeIntervalCostInSeconds) * CreditCost;
        return amount;
    }

    internal static string numberToExelChars(int number)
    {
        string res = string.Empty;
        char[] exelChars = { 'A', 'B', 'C', 'D', 'E', 'F', 'G' };
        // Writes base-7 digits as the letters A to G, lowest digit first: 10 gives D (10 % 7 = 3),
        // then 10 / 7 = 1 gives B, so the result is DB.
        res += exelChars[number % exelChars.Length];
        while (number >= exelChars.Length)
        {
            number = number / exelChars.Length;
            res += exelChars[number % exelChars.Length];
        }

        return res;
    }
}
