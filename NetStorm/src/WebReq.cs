using System;
using System.IO;
using System.Net;

namespace NetStorm
{
	//=====================================================================
	// Easy HTTP Web Request
	// purpose: to simplify web service calling
	//=====================================================================
	public class WebReq
	{
		#region " PUBLIC VARS "
		public enum WebRequestType
        {
			NWIS,
			NOAA,
			NWISFlow,
			NWISLevel,
			NWISTemperature
		}

		// WebRequest Type is the type of web request to perform
		// This type determines how the instance will pull data.
		private WebRequestType _webreqtype = WebRequestType.NOAA;
		public WebRequestType WebReqType
		{
			get
			{
				return _webreqtype;
			}
			set
			{
				_webreqtype = value;
				// Setting the type assigns _product, so the product code always follows the
				// last type set; before that it holds the code for the default NOAA type.
				switch(_webreqtype)
				{
					case WebRequestType.NOAA:
						_product = "Water_Level";
						break;
					case WebRequestType.NWIS:
						_product = "00045";
						break;
					case WebRequestType.NWISFlow:
						_product = "00060";
						break;
					case WebRequestType.NWISLevel:
						_product = "00065";
						break;
					case WebRequestType.NWISTemperature:
						_product = "00020";
						break;
					default:
						break;
				}
			}
		}

		// Station represents the station number of a valid station
		// which is linked with the type of web request. Current 
		// valid types are NOAA -->Coastal Stations and NWIS-->USGS Stations
		private string _station;
		public string Station
		{
			get
			{
				return _station;
			}
			set
			{
				_station = value;
			}
		}

		// Product represents product type. Product types are web service
		// dependent
		private string _product = "Water_Level";

		// StartDate represents the start date of the window the web request
		// will pull data from.
		private DateTime _startdate;
		public DateTime StartDate
		{
			get
			{
				return _startdate;
			}
			set
			{
				_startdate = value;
			}
		}
        public string StartDateString
        {
            get
            {
                // Eight digits, year then month then day; the time of day is dropped, so the
                // window runs on whole days.
                return _startdate.ToString("yyyyMMdd");
            }
            set
            {
                // Convert.ToDateTime parses with the current culture, throws FormatException on
                // text it cannot read, and turns null into DateTime.MinValue.
                _startdate = Convert.ToDateTime(value);
            }
        }

        // EndDate represents the end date of the window the web request
        // will pull data from.
        private DateTime _enddate;
		public DateTime EndDate
		{
			get
			{
				return _enddate;
			}
			set
			{
				_enddate = value;
			}
		}
        public string EndDateString
        {
            get
            {
                return _enddate.ToString("yyyyMMdd");
            }
            set
            {
                _enddate = Convert.ToDateTime(value);
            }
        }

        // Datum represents the vertical tidal datum to be used.
        private string _datum;
		public string Datum
		{
			get
			{
				return _datum;
			}
			set
			{
				_datum = value;
			}
		}

		/// <summary>
		/// Used only when building NOAA requests.
		/// </summary>
		private string _timezone = "LST_LDT";
		public string TimeZone
		{
			get
			{
				return _timezone;
			}
			set
			{
				_timezone = value;
			}
		}

		/// <summary>
		/// Messages accumulate across every Open call on this instance and are never cleared.
		/// </summary>
		public string ErrorString
		{
			get
			{
				return _errors;
			}
		}

		// buid the web request string.
		public string WebRequestString
		{
			get
			{
				string sRequestString = "";

			// A type with no case here yields an empty request string.
			switch(_webreqtype)
			{
				case	WebRequestType.NOAA:
					// Open using NOAA
					sRequestString = _webreqbase_NOAA;
					// Datum and TimeZone appear only in the NOAA query; the NWIS queries ignore
					// them.
					sRequestString += "product=" + _product;
					sRequestString += "&application=NOS.COOPS.TAC.WL";
					sRequestString += "&begin_date=" + this.StartDateString;
					sRequestString += "&end_date=" + this.EndDateString;
					sRequestString += "&datum=" + Datum;
					sRequestString += "&station=" + Station;
					sRequestString += "&time_zone=" + TimeZone;
					sRequestString += "&units=english&format=csv";
					break;
				case	WebRequestType.NWIS:
					// NWIS
					sRequestString = _webreqbase_NWIS;
					// The product code becomes part of the parameter name, and the trailing
					// ampersand joins it to the next parameter.
					sRequestString += "cb_" + _product + "=on&";
					sRequestString += "format=rdb&site_no=" + Station;
					sRequestString += "&period=&begin_date=" + this.StartDateString;
					sRequestString += "&end_date=" + this.EndDateString;
					break;
				case WebRequestType.NWISFlow:
					// NWIS
					sRequestString = _webreqbase_NWIS;
					sRequestString += "cb_" + _product + "=on&";
					sRequestString += "format=rdb&site_no=" + Station;
					sRequestString += "&period=&begin_date=" + this.StartDateString;
					sRequestString += "&end_date=" + this.EndDateString;
					break;
				case WebRequestType.NWISLevel:
					// NWIS
					sRequestString = _webreqbase_NWIS;
					sRequestString += "cb_" + _product + "=on&";
					sRequestString += "format=rdb&site_no=" + Station;
					sRequestString += "&period=&begin_date=" + this.StartDateString;
					sRequestString += "&end_date=" + this.EndDateString;
					break;
				case WebRequestType.NWISTemperature:
					// NWIS
					sRequestString = _webreqbase_NWIS;
					sRequestString += "cb_" + _product + "=on&";
					sRequestString += "format=rdb&site_no=" + Station;
					sRequestString += "&period=&begin_date=" + this.StartDateString;
					sRequestString += "&end_date=" + this.EndDateString;
					break;
			}
				return sRequestString;
			}
		}


		// actual Stream object
		private Stream _streamresult;

		// Error logging
		private string _errors = "";



		//----------------------------------------------------------
		// Open --> Opens an internet connection and returns a Stream
		// object for consumption
		// *** must use matching close when completed to avoid memory
		// *** leakage
		//
		// Return is the a valid stream returned from the datasource
		// Return format is based on the _webreqtype conditional
		// if _webreqtype = NOAA, then it returns a csv text format 
		// if _webreqtype = NWIS or NWISFLOW, then it returns a tvdelimited text format 
		// if _webreqtype = NWISLEVEL, then it returns a tvdelimited text format 
		// if _webreqtype = NWISTEMPERATURE, then it returns a tvdelimited text format 
		//----------------------------------------------------------
		public Stream Open()
		{
			// Open webrequest based on current values.
			WebRequest _webReq = WebRequest.Create(this.WebRequestString);
			_webReq.Method = "GET";

			try
			{
					// On failure the message is appended with no separator and _streamresult is
					// not assigned, so callers should check both ErrorString and the returned
					// stream for null.
					WebResponse _objResponse = _webReq.GetResponse();
					// The response object is not kept; closing this stream is what releases the
					// connection.
					_streamresult = _objResponse.GetResponseStream();
			}
			catch(Exception e)
			{
				_errors += e.Message;
			}
			finally
			{
				_webReq = null;
			}


			return _streamresult;
		}

		/// <summary>
		/// Errors while closing are swallowed, and the stream reference is kept after closing.
		/// </summary>
		public void Close()
		{
			// Always clean up your toys
			if(_streamresult != null)
			{
				try
				{
					_streamresult.Close();
				}
				catch
				{
				}
			}
		}
		#endregion

		//##Base Web Requests

		private static string _webreqbase_NOAA = "http://tidesandcurrents.noaa.gov/api/datagetter?";
		private static string _webreqbase_NWIS = "http://nwis.waterdata.usgs.gov/usa/nwis/uv/?";
	}
}
