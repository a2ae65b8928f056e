/*
 * Each method sends one SOAP call through the inherited Invoke, naming the operation and passing
 * the arguments in declaration order, then casts the returned array, whose first element is always
 * the operation's return value. The endpoint address is the inherited Url property, which nothing
 * in this class sets. Calls are synchronous, and a SOAP fault comes back as an exception from
 * Invoke.
 */
using System.Data;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace CS_Scale_Check_MC3100_WCF.CSWCFService
{
    // Client proxy of the program's web service (a web reference to its basicHttpBinding endpoint).
    [WebServiceBinding(Name = "BasicHttpBinding_ICS_WCF_Service", Namespace = "http://tempuri.org/")]
    public class CS_WCF_Service : SoapHttpClientProtocol
    {
        [SoapDocumentMethod("http://tempuri.org/ICS_WCF_Service/GetUser", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataTable GetUser()
        {
            object[] results = this.Invoke("GetUser", new object[0]);
            return (DataTable)results[0];
        }

        [SoapDocumentMethod("http://tempuri.org/ICS_WCF_Service/SCALE_CH_GetDoPack", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataTable SCALE_CH_GetDoPack(string DoNo)
        {
            object[] results = this.Invoke("SCALE_CH_GetDoPack", new object[] { DoNo });
            return (DataTable)results[0];
        }

        [SoapDocumentMethod("http://tempuri.org/ICS_WCF_Service/SCALE_CH_Submit", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public bool SCALE_CH_Submit(string DoNo, string UserID, ref string ErrMsg)
        {
            // ErrMsg is sent with the request as well, because a ref parameter travels both ways.
            object[] results = this.Invoke("SCALE_CH_Submit", new object[] { DoNo, UserID, ErrMsg });
            // In a wrapped response the ref values follow the return value, so index 1 holds the
            // server's ErrMsg, which replaces the caller's value.
            ErrMsg = (string)results[1];
            return (bool)results[0];
        }
    }
}
