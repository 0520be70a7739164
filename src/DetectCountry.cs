using UnityEngine;
using System.Collections;

public class DetectCountry : SingletonMonoBehaviour<DetectCountry> {
    private string url = "http://freegeoip.net/json/";
    private string m_ipaddress = string.Empty;
    private string m_country = string.Empty;
    private string m_countryID = string.Empty;

    public string IPAddress {
        get { return this.m_ipaddress; }
    }
    public string Country {
        get { return this.m_country; }
    }
    public string CountryID {
        get { return this.m_countryID; }
    }

    void Awake() {
        StartDetection();
    }

    public void StartDetection() {
        // Each call adds a fresh proxy component to this object.
        WebServiceProxy _proxy = this.gameObject.AddComponent<WebServiceProxy>();
        _proxy.OnCompleted += this.OnRequestCompleted;
        _proxy.GET(url, 30f, false);
    }
    
    /// <summary>
    /// Fields and the broadcast change only when the state is not ERROR and the answer is a JSON
    /// object; the proxy is disposed either way.
    /// </summary>
    private void OnRequestCompleted(object sender, WebServiceProxyResponseArgs e) {
        // A response that is not a JSON object is taken as no answer.
        Hashtable _resultHash = e.State != EnumWebServiceProxyState.ERROR ? JSON.JsonDecode(e.Response.text) as Hashtable : null;
        if(_resultHash != null) {
            m_country = _resultHash["country_name"] as string;
            m_countryID = _resultHash["country_code"] as string;
            m_ipaddress = _resultHash["ip"] as string;
            Messenger.Broadcast<string>("CountryDetected", m_countryID);
            Debug.Log("Country detected: "+m_countryID);
        }

        WebServiceProxy _proxy = (WebServiceProxy)sender;
        _proxy.Dispose();
    }
    

}
