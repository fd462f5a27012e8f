/*
 * Konverze runs a client-side exchange of signed XML messages with a remote service and reports
 * each step as a cReport with IsOk, ErrorMessage and, on success, GUID and XML. The calls must
 * come in order: PrepareLoginXML signs the login document, SendAuthentificationRequest posts it
 * and keeps the reply, and RegisterConversion builds the next request from that reply.
 * CurrentResponce is the shared state: every step reads the target URI and request data from it,
 * and several steps overwrite it with their reply. For the LE conversion type, GetTimeStamp
 * through ITimeStamp must run before RegisterConversion, because it stores the parsed TimeStamp
 * that the registration needs.
 */
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using Org.BouncyCastle.Tsp;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Ocsp;

using AutorizovanaKonverze.Global;
using AutorizovanaKonverze.Global.Service;

namespace AutorizovanaKonverze.Service
{

    public class Konverze : Global.Utils.ITimeStamp
    {

        /// <summary>
        /// Target of the first POST only; every later URI is read out of a service reply.
        /// </summary>
        private string _AuthentificationURL;

        private string _Login;
        private string _Password;
        private X509Certificate2 _Cert;
        private Global.eConversionType _ConversionType;
        /// <summary>
        /// Empty after Clear, null after a failed authentication, otherwise the last reply.
        /// RegisterConversion stops when it is null, so an empty value still passes that check.
        /// </summary>
        private string CurrentResponce = null;

        /// <summary>
        /// Stays null until PrepareLoginXML succeeds; a later failed call keeps the previous value.
        /// </summary>
        private string LoginXML = null;
        /// <summary>
        /// Set only by GetTimeStamp and reset by Clear; the LE branch of RegisterConversion refuses
        /// to run without it.
        /// </summary>
        private TimeStampResponse TimeStamp = null;



        /// <summary>
        /// Takes an already loaded certificate; Clear then resets the per-session state.
        /// </summary>
        public Konverze(string AuthentificationURL,string Login, string Password, X509Certificate2 Cert, Global.eConversionType ConversionType)
        {
            _AuthentificationURL = AuthentificationURL;
            _Login = Login;
            _Password = Password;
            _Cert = Cert;
            _ConversionType = ConversionType;
            this.Clear();
        }

        public Konverze(string AuthentificationURL, string Login, string Password, string Certlocation, string CertPassword, eConversionType ConversionType)
        {
            _AuthentificationURL = AuthentificationURL;
            _Login = Login;
            _Password = Password;
            // The X509Certificate2 constructor throws if the file cannot be read or the password
            // is wrong, so this overload can fail before Clear runs.
            _Cert= new X509Certificate2(Certlocation, CertPassword);
            _ConversionType = ConversionType;
            this.Clear();

        }

        /// <summary>
        /// Odeslani prihlasovaciho XMLn a inicializace konverze
        /// </summary>
        /// <returns></returns>
        public cReport SendAuthentificationRequest()
        {
            cReport rv = new cReport();

            // Without a prepared login XML nothing is sent and the report carries a fixed error
            // text.
            if ( this.LoginXML != null)
            {

               string response=HttpPost(_AuthentificationURL, LoginXML);
               string IsValidated = XMLoperations.ValidateResponce(response);

                // ValidateResponce returns null for an accepted reply and error text otherwise;
                // every step in this class relies on that convention.
                if (IsValidated == null)
                {
                    this.CurrentResponce = response;
                    rv.GUID = XMLoperations.GetGUIDFromResponce(CurrentResponce);
                    rv.IsOk = true;
                }
                else
                {
                    // Nulling the reply makes any following RegisterConversion call return an
                    // error at once instead of posting.
                    CurrentResponce = null;
                    rv.IsOk = false;
                    rv.ErrorMessage = IsValidated;
                }
            }
            else
            {
                rv.IsOk = false;
                rv.ErrorMessage = "Nepodařil se podpis přihlašovací XML. Nelze se spojit se službou";
            }
            return rv;
        }

        /// <summary>
        /// Smaze vsechny docasne generovane polozky
        /// </summary>
        public void Clear()
        {
            this.CurrentResponce = String.Empty;
            this.TimeStamp = null;
        }

        /// <summary>
        /// Vytvori prihlasovaci XML. Přístup tím není odsouhlasen (viz SendAuthenticationRequest)
        /// </summary>
        /// <returns></returns>
        public cReport PrepareLoginXML()
        {
            cReport rv = new cReport();
            try
            {
                // Any exception from signing becomes a failed report, so callers must check IsOk
                // instead of catching.
                this.LoginXML = XMLoperations.GetSignedLoginXml(_Login, _Password, _Cert, _ConversionType);
                rv.IsOk = true;
            }
            catch (Exception ex)
            {
                rv.IsOk = false;
                rv.ErrorMessage = ex.Message;
            }
            return rv;
        }

        /// <summary>
        /// Vykona samotnou konverzi
        /// </summary>
        /// <param name="info"></param>
        /// <param name="qualifiedCertificate"></param>
        /// <returns></returns>
        public cReport RegisterConversion(ConversionInfo info,X509Certificate2 qualifiedCertificate)
        {

            cReport rv = new cReport();
            // Guard order matters: session state first, then the required parts of info, so the
            // first missing item decides the message.
            if (this.CurrentResponce == null){
                rv.IsOk = false;
                rv.ErrorMessage = "Při předchozím požadavku došlo k chybě a nelze pokračovat";
                return rv;
            }

            if (info.Evidence == null)
            {
                rv.IsOk = false;
                rv.ErrorMessage = "Parametr evidence je chybný";
                return rv;
            }

            if (info.Dolozka == null)
            {
                rv.IsOk = false;
                rv.ErrorMessage = "Parametr evidence je chybný";
                return rv;
            }


            if (info.DetailSouboru == null)
            {
                rv.IsOk = false;
                rv.ErrorMessage = "Chybí detail konvertovaného souboru";
                return rv;
            }


            // LE needs the certificate because FillTSAInfo reads its serial number and issuer.
            if (this._ConversionType == Global.eConversionType.LE && qualifiedCertificate == null)
            {
                rv.IsOk = false;
                rv.ErrorMessage = "Při konverzi z listinné do elektronické podoby je kvalifikovaný certifikát";
                return rv;
            }

            string uri = XMLoperations.GetURIFromResponce(CurrentResponce);
            string failure = null;

            // EL takes two round trips: the filled form is posted, then the accepted reply itself
            // is posted back to a URI taken from that reply.
            if (this._ConversionType == Global.eConversionType.EL)
            {
                //Krok 1 - EL
                string rv1 = XMLoperations.Fill_EL_XML(CurrentResponce, info.Dolozka, info.Evidence, info.DetailSouboru,out failure);
                if (rv1 == null)
                {
                    rv.IsOk = false;
                    rv.ErrorMessage = failure;
                    return rv;
                }

                string response = HttpPost(uri, rv1);

                string IsOk = XMLoperations.ValidateResponce(response);
 
                if (IsOk == null)
                {
                    //Krok 2 - EL
                    uri = XMLoperations.GetURIFromResponce(response);
                    // The second request body is the whole first reply unchanged; only its
                    // validated result is returned in rv.XML.
                    response = HttpPost(uri, response);

                    IsOk = XMLoperations.ValidateResponce(response);
                    if (IsOk == null)
                    {

                        //Vyhodnoceni odpovedi
                        rv.IsOk = true;
                        rv.GUID = XMLoperations.GetGUIDFromResponce(response);
                        rv.XML = response;
                        return rv;
                    }
                    else
                    {
                        rv.IsOk = false;
                        rv.ErrorMessage = IsOk;

                        return rv;
                    }


                }
                else
                {
                    rv.IsOk = false;
                    rv.ErrorMessage = IsOk;
                    return rv;
                }
            }
            else
            {

                string TSAresponce = String.Empty;

                // In this branch CurrentResponce comes from GetTimeStamp when that ran after
                // authentication, so the URI is read from the time-stamp reply.
                uri = XMLoperations.GetURIFromResponce(CurrentResponce);

                if (this.TimeStamp == null)
                {
                    rv.IsOk = false;
                    rv.ErrorMessage = "Chybí časové razítko";
                    return rv;
                }
                // Combines the time-stamp token details with the qualified certificate's serial
                // number and issuer.
                TSAInfo tSAInfo = this.FillTSAInfo(this.TimeStamp, qualifiedCertificate);

                TSAresponce = XMLoperations.Fill_LE_XML(CurrentResponce, info.Dolozka, info.Evidence, tSAInfo,info.DetailSouboru,out failure);
                if (TSAresponce == null)
                {
                    rv.IsOk = false;
                    rv.ErrorMessage = failure;
                    return rv;
                }
                
                // The reply replaces the stored one before it is validated, so a rejected reply is
                // still what later calls read.
                CurrentResponce = HttpPost(uri, TSAresponce);
                failure = XMLoperations.ValidateResponce(CurrentResponce);
                
                if (failure == null)
                {
                    rv.IsOk = true;
                    rv.GUID = XMLoperations.GetGUIDFromResponce(CurrentResponce);
                    rv.XML = CurrentResponce;
                    return rv;
                }
                else
                {
                    rv.IsOk = false;
                    rv.ErrorMessage = failure;
                    return rv;
                }

            }
        }

        /// <summary>
        /// Posts a string as UTF-8 and returns the trimmed response body, or null when either
        /// sending or receiving throws WebException.
        /// </summary>
        private string HttpPost(string uri, string parameters)
        {

            WebRequest req = WebRequest.Create(uri);

            req.ContentType = "application/x-www-form-urlencoded";

            req.Method = "POST";

            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(parameters);

            System.IO.Stream os = null;

            try
            { // send the Post
                // ContentLength counts encoded bytes, not characters: a two-character string whose
                // characters take 2 bytes each in UTF-8 sends 4 bytes. It is set before the
                // request stream is opened, because the length has to be known when the request
                // starts.
                req.ContentLength = bytes.Length;   //Count bytes to send

                os = req.GetRequestStream();

                os.Write(bytes, 0, bytes.Length);         //Send it

            }
            catch (WebException)
            {
                return null;
            }
            finally
            {
                // Closing in finally releases the request stream even when writing fails.
                if (os != null)
                {
                    os.Close();
                }
            }


             try
            { 
                WebResponse resp = req.GetResponse();

                if (resp == null)
                {
                    return null;
                }

                // Both the response and its reader are disposed after the body is read.
                using (resp)
                using (StreamReader sr = new StreamReader(resp.GetResponseStream()))
                    return sr.ReadToEnd().Trim();
            }

            catch (WebException)
            {
                return null;
            }
        }

        /// <summary>
        /// Vytvori SHA1 pro data
        /// </summary>
        /// <param name="buffer"></param>
        /// <returns></returns>
        public static string CalculateSHA1(byte[] buffer)
        {
            if (buffer != null)
            {
                SHA1CryptoServiceProvider sha = new SHA1CryptoServiceProvider();

                String rv = BitConverter.ToString(sha.ComputeHash(buffer)).Replace("-", "");

                return rv;
            }
            return null;

        }


        /// <summary>
        /// Base64 decoding happens outside the try, so malformed text throws FormatException to the
        /// caller. A parse error inside returns null, but the decoded bytes are still handed back
        /// through the out parameter.
        /// </summary>
        private static TimeStampResponse ParseTimeStampResp(string TSAData,out byte[] bytes)
        {
            bytes = Convert.FromBase64String(TSAData);
            TimeStampResponse resp = null;
            try {
            resp = new TimeStampResponse(bytes);
            }
            catch(Exception)
            {
                return null;
            }
            return resp;
        }

        /// <summary>
        /// The token serial number becomes decimal text and the generation time is formatted day
        /// first with a 24-hour clock and no seconds. The certificate fields are copied as the
        /// certificate exposes them.
        /// </summary>
        private TSAInfo FillTSAInfo(TimeStampResponse resp, X509Certificate2 certificate)
        {
            TSAInfo tsa = new TSAInfo();

            tsa.TSA_seriove_cislo = resp.TimeStampToken.TimeStampInfo.SerialNumber.ToString();
            tsa.TSA_vystavitel = resp.TimeStampToken.TimeStampInfo.TstInfo.Tsa.Name.ToString();
            tsa.TSA_datum_a_cas = resp.TimeStampToken.TimeStampInfo.GenTime.ToString("dd.MM.yyyy HH:mm");

            tsa.CERT_seriove_cislo = certificate.SerialNumber;
            tsa.CERT_vystavitel = certificate.Issuer;

            return tsa;
        }



        /// <summary>
        /// Fills the LE form with no time-stamp data only to extract the clause text; the failure
        /// message is ignored.
        /// </summary>
        public string PreviewDolozka(ConversionInfo info)
        {



            string fail;
            // Uses CurrentResponce as it stands, so the preview depends on how far the session has
            // gone.
            string T = XMLoperations.Fill_LE_XML(CurrentResponce, info.Dolozka, info.Evidence, null,info.DetailSouboru, out fail);

            return XMLoperations.ExtractDolozkaOvereni(T);




        }

        #region ITimeStamp Members

        /// <summary>
        /// Explicit interface implementation, so it can only be called through ITimeStamp. It posts
        /// a time-stamp request for Hash, keeps the reply in CurrentResponce, decodes the token and
        /// stores it in TimeStamp for RegisterConversion.
        /// </summary>
        byte[] AutorizovanaKonverze.Global.Utils.ITimeStamp.GetTimeStamp(string Hash)
        {
            //Nejprve si vytvorime TSA vstupniho hashe nebo sady prulezu
            string failure=null;
            string uri = XMLoperations.GetURIFromResponce(this.CurrentResponce);
            string TSA = XMLoperations.Get_TSA_XML(this.CurrentResponce, Hash);
            // The reply overwrites the authentication reply whether or not it validates, so a
            // failure here also changes what RegisterConversion later reads.
            this.CurrentResponce = HttpPost(uri, TSA);
            failure = XMLoperations.ValidateResponce(this.CurrentResponce);


            if (failure == null)
            {
                    //Krok 2 - LE
                uri = XMLoperations.GetURIFromResponce(this.CurrentResponce);

                // The token travels as Base64 text inside the reply XML and is decoded by
                // ParseTimeStampResp.
                string TSAData=XMLoperations.GetTimeStampFromXml(this.CurrentResponce);

                byte[] rv;
                // When parsing fails, TimeStamp becomes null and null is returned instead of the
                // decoded bytes.
                this.TimeStamp=ParseTimeStampResp(TSAData, out rv);
                if (this.TimeStamp == null)
                {
                    return null;
                }
                return rv;

            }

            // A rejected reply returns null and leaves TimeStamp as it was before this call.
            return null;
        }

        #endregion



    }
}
