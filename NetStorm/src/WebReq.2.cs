/*
 * Builds a query address for one gauging station's readings over a date range, sends it as an HTTP
 * GET, and hands back the response body as a stream. Callers set WebReqType (which also picks the
 * product code), Station and the two dates, plus Datum and TimeZone for NOAA, before calling Open;
 * WebRequestString joins them into the address. Open keeps the stream in a field so that Close can
 * close it later, and any request failure is appended to ErrorString instead of being thrown.
 */
namespace NetStorm;

using System;


public class WebReq
{
    #region Data Members
    private string _station;
    private string _product = "Water_Level";
    private DateTime _startdate;
    private DateTime _enddate;
    private string _datum;
    private string _timezone = "LST_LDT";
    /// <summary>
    /// Grows with each failed Open and is never cleared, so ErrorString can hold messages from
    /// several attempts run together.
    /// </summary>
    private string _errors = "";
    /// <summary>
    /// Set only by a successful Open; a failed call leaves it unchanged.
    /// </summary>
    private System.IO.Stream _streamresult = null;
    #endregion

    #region Properties
    private WebRequestType _webreqtype = WebRequestType.NOAA;
    public WebRequestType WebReqType
    {
        get {  return _webreqtype; }
        set
        {
            // Setting the type assigns the product code; before that _product holds the code for
            // the default NOAA type.
            _webreqtype = value;
        
            // All five enum values are covered; each NWIS variant differs only in this five-digit
            // parameter code.
            switch (_webreqtype)
            {
                case WebRequestType.NOAA:
                    _product = "Water_Level";
                    break;
                case WebRequestType.NWIS:
                    _product = "00045"; //Precipitation
                    break;
                case WebRequestType.NWISFlow:
                    _product = "00060"; //Discharge
                    break;
                case WebRequestType.NWISLevel:
                    _product = "00065"; //Gage Height
                    break;
                case WebRequestType.NWISTemperature:
                    _product = "00020"; //Temperature
                    break;
            }
        }
    }

    public string Station
    {
        get { return _station; }
        set { _station = value; }
    }

    public DateTime StartDate
    {
        get { return _startdate; }
        set { _startdate = value; }
    }

    public string StartDateString
    {
        // Eight digits, year then month then day with zero padding, which is the form both
        // services receive as begin_date and end_date.
        get { return _startdate.ToString("yyyyMMdd"); }
        // Parsed with Convert.ToDateTime under the current culture; text it cannot parse throws a
        // FormatException here rather than at request time.
        set { _startdate = Convert.ToDateTime(value); }
    }

    public DateTime EndDate
    {
        get { return _enddate; }
        set { _enddate = value; }
    }

    public string EndDateString
    {
        get { return _enddate.ToString("yyyyMMdd"); }
        set { _enddate = Convert.ToDateTime(value);}
    }

    public string Datum
    {
        get { return _datum; }
        set { _datum = value; }
    }

    public string TimeZone
    {
        get { return _timezone; }
        set { _timezone = value; }
    }

    public string ErrorString
    {
        get { return _errors; }
    }

    public string WebRequestString
    {
        get
        {
            string lreturn = "";
            
            // The four NWIS cases build the same text and vary only in the product code; for
            // NWISFlow the segment after the base reads "cb_00060=on&format=rdb&site_no=" followed
            // by the station.
            switch (_webreqtype)
            {
                case WebRequestType.NOAA:
                    lreturn = _webreqbase_NOAA;
                    lreturn += "product=" + this._product;
                    lreturn += "&application=NOS.COOPS.TAC.WL";
                    lreturn += "&begin_date=" + this.StartDateString;
                    lreturn += "&end_date=" + this.EndDateString;
                    // Datum, Station and TimeZone are appended as they are, so a null value adds
                    // nothing and leaves an empty parameter.
                    lreturn += "&datum=" + this.Datum;
                    lreturn += "&station=" + this.Station;
                    lreturn += "&time_zone=" + this.TimeZone;
                    lreturn += "&units=english&format=csv";
                    break;
                case WebRequestType.NWIS:
                    lreturn = _webreqbase_NWIS;
                    lreturn += "cb_" + this._product + "=on&";
                    lreturn += "format=rdb&site_no=" + this.Station;
                    lreturn += "&period=&begin_date=" + this.StartDateString;
                    lreturn += "&end_date=" + this.EndDateString;
                    break;
                case WebRequestType.NWISFlow:
                    lreturn = _webreqbase_NWIS;
                    lreturn += "cb_" + this._product + "=on&";
                    lreturn += "format=rdb&site_no=" + this.Station;
                    lreturn += "&period=&begin_date=" + this.StartDateString;
                    lreturn += "&end_date=" + this.EndDateString;
                    break;
                case WebRequestType.NWISLevel:
                    lreturn = _webreqbase_NWIS;
                    lreturn += "cb_" + this._product + "=on&";
                    lreturn += "format=rdb&site_no=" + this.Station;
                    lreturn += "&period=&begin_date=" + this.StartDateString;
                    lreturn += "&end_date=" + this.EndDateString;
                    break;
                case WebRequestType.NWISTemperature:
                    lreturn = _webreqbase_NWIS;
                    lreturn += "cb_" + this._product + "=on&";
                    lreturn += "format=rdb&site_no=" + this.Station;
                    lreturn += "&period=&begin_date=" + this.StartDateString;
                    lreturn += "&end_date=" + this.EndDateString;
                    break;
            }

            return lreturn;
        }
    }
    #endregion

    #region Consts
    public enum WebRequestType { NWIS, NOAA, NWISFlow, NWISLevel, NWISTemperature }
    private static string _webreqbase_NOAA = "http://tidesandcurrents.noaa.gov/api/datagetter?";
    private static string _webreqbase_NWIS = "http://nwis.waterdata.usgs.gov/usa/nwis/uv/?";
    #endregion

    #region Methods
    public System.IO.Stream Open()
    {
        // The address is built once here from the current property values, so changes made after
        // this point do not affect the request.
        System.Net.WebRequest request = System.Net.WebRequest.Create(this.WebRequestString);
        request.Method = "GET";

        try
        {

            // Any failure in sending or in reading the response is caught below, so a caller must
            // check for a null result and read ErrorString, not expect an exception.
            System.Net.WebResponse response = request.GetResponse();
            _streamresult = response.GetResponseStream();

        }
        catch (Exception e)
        {
            _errors += e.Message;
        }
        finally
        {
            request = null;
        }

        // On a first call that fails this is null; if an earlier call succeeded, its stream is
        // returned again.
        return _streamresult;
    }

    public void Close()
    {
        if (_streamresult != null)
        {
            // Errors from closing are ignored, and the field is not reset, so a second Close calls
            // Close on the same stream again.
            try { _streamresult.Close(); }
            catch { }
        }
    }
    #endregion



}
