/*
 * Lazily created singleton that records the current date, taken from the Date header of an HTTP
 * response when it parses and from the local clock otherwise. InitializeRequestForDateTime must be
 * run as a coroutine, and IsLocalDate tells callers which source CurrentDate holds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class DateTimeManager
{
    private static DateTimeManager sInstance = null;
    public static DateTimeManager Instance
    {
        get
        {
            if( sInstance == null )
            {
                sInstance = new DateTimeManager();
            }
            return sInstance;
        }
    }

    private WWW m_dateRequest;
    private DateTime m_date;
    private bool m_bLocalDate;
    private float m_fCheckDateTimeOut = 3;
    
	public DateTime CurrentDate { get { Debug.LogWarning("Getting date:"+ m_date.ToString()); return m_date; } }
    public bool IsLocalDate { get { return m_bLocalDate; } }
    public float CheckDateTimeOut { get { return m_fCheckDateTimeOut; } }

    public IEnumerator InitializeRequestForDateTime()
    {
        // The local time is set first so CurrentDate has a value while the request is still
        // pending.
        m_date = DateTime.Now;
        m_bLocalDate = true;
        m_dateRequest = new WWW("http://www.google.com");
        yield return m_dateRequest;
        string date = null;
        // If the header is missing, date stays null, TryParse fails and the local-clock branch
        // runs.
        m_dateRequest.responseHeaders.TryGetValue("DATE", out date);
        if (DateTime.TryParse(date, out m_date))
        {
            m_bLocalDate = false;
            Debug.Log(m_date);
        }
        else
        {
            m_bLocalDate = true;
            m_date = DateTime.Now;
            Debug.Log("InitializeRequestForDateTime - Try Parse fail! string is:" + date+ " - m_date is"+ m_date.ToString());
        }
    }
}
