//------------------------------------------------------------------------------
// 更新服务 (web service) 的客户端代理，形式同 wsdl.exe 生成的代码。
// 服务地址取自更新程序配置文件 (VersionUpdate.exe.config) appSettings 的
// "UpdateLibrary.Service.Service" 项。
//------------------------------------------------------------------------------
using System.ComponentModel;
using System.Configuration;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml;

namespace UpdateLibrary.Service
{
    [DesignerCategory("code")]
    [WebServiceBinding(Name = "ServiceSoap", Namespace = "http://tempuri.org/")]
    public partial class Service : SoapHttpClientProtocol
    {
        //在基类构造之前读取：Mono 的 web 服务运行库随后换上自己的配置系统，在非默认 AppDomain 中读不到 appSettings
        private static readonly string urlSetting = ConfigurationManager.AppSettings["UpdateLibrary.Service.Service"];

        /// <summary>
        /// urlSetting is read once when the type is initialized, so a config edit takes effect only
        /// after a restart; with no setting, Url keeps the base class's value.
        /// </summary>
        public Service()
        {
            if ((urlSetting != null))
            {
                this.Url = urlSetting;
            }
        }

        /// <summary>
        /// 取得最新版本的更新信息：每个子节点依次为下载地址、文件名、版本号
        /// </summary>
        [SoapDocumentMethod("http://tempuri.org/getUpdateInfo", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public XmlNode getUpdateInfo(string language, string kind)
        {
            // Invoke sends language and kind as a wrapped, literal SOAP request to Url and blocks
            // until the reply comes; a SOAP fault or HTTP failure comes out of this call as an
            // exception.
            object[] results = this.Invoke("getUpdateInfo", new object[] { language, kind });
            // results[0] is the method's return value.
            return ((XmlNode)(results[0]));
        }
    }
}
