namespace ThirdPartyAuthorization
{
    using System;
    using System.Collections.Generic;
    using System.Web;

    /// <summary>Represents the AssemblyHandle.</summary>
    public class AssemblyHandle
    {
        /// <summary>
        /// The _token.
        /// </summary>
        private string _Token = null;

        /// <summary>
        /// The _token secret.
        /// </summary>
        private string _TokenSecret = null;

        /// <summary>
        /// The _signature method.
        /// </summary>
        private string _SignatureMethod = null;

        /// <summary>
        /// The _signature.
        /// </summary>
        private string _Signature = null;

        /// <summary>
        /// The _timestamp.
        /// </summary>
        private string _Timestamp = null;

        /// <summary>
        /// The _nonce.
        /// </summary>
        private string _Nonce = null;

        /// <summary>
        /// Initializes a new instance of the AssemblyHandle class.
        /// </summary>
        public AssemblyHandle()
        {
        }

        /// <summary>表示RequestName类型。</summary>
        public class RequestName
        {
            /// <summary>Defines the CTokenKey.</summary>
            public const string CTokenKey = "token";

            /// <summary>Defines the CSignatureMethodKey.</summary>
            public const string CSignatureMethodKey = "signature_method";

            /// <summary>Defines the CSignatureKey.</summary>
            public const string CSignatureKey = "signature";

            /// <summary>Defines the CTimestampKey.</summary>
            public const string CTimestampKey = "timestamp";

            /// <summary>Defines the CNonceKey.</summary>
            public const string CNonceKey = "nonce";
        }

        #region 属性

        /// <summary>Gets or sets the Token.</summary>
        /// <returns>Returns the Token.</returns>
        public string Token
        {
            get
            {
                return this._Token;
            }

            set
            {
                this._Token = value;
            }
        }

        /// <summary>Gets or sets the TokenSecret.</summary>
        /// <returns>Returns the TokenSecret.</returns>
        public string TokenSecret
        {
            get
            {
                return this._TokenSecret;
            }

            set
            {
                this._TokenSecret = value;
            }
        }

        /// <summary>Gets or sets the SignatureMethod.</summary>
        /// <returns>Returns the SignatureMethod.</returns>
        public string SignatureMethod
        {
            get
            {
                return this._SignatureMethod;
            }

            set
            {
                this._SignatureMethod = value;
            }
        }

        /// <summary>Gets or sets the Signature.</summary>
        /// <returns>Returns the Signature.</returns>
        public string Signature
        {
            get
            {
                return this._Signature;
            }

            set
            {
                this._Signature = value;
            }
        }

        /// <summary>Gets or sets the Timestamp.</summary>
        /// <returns>Returns the Timestamp.</returns>
        public string Timestamp
        {
            get
            {
                return this._Timestamp;
            }

            set
            {
                this._Timestamp = value;
            }
        }

        /// <summary>Gets or sets the Nonce.</summary>
        /// <returns>Returns the Nonce.</returns>
        public string Nonce
        {
            get
            {
                return this._Nonce;
            }

            set
            {
                this._Nonce = value;
            }
        }
        #endregion

        #region 方法

        /// <summary>
        /// The init basal parameters.
        /// </summary>
        /// <param name="parameters">
        /// The parameters.
        /// </param>
        public void InitBasalParameters(ref List<Parameter> parameters)
        {
            // The list is passed by ref, so a null list is replaced. The caller sees the new empty
            // list even if a check below throws.
            if (parameters == null)
            {
                parameters = new List<Parameter>();
            }

            // All checks run before any Add, so a failure leaves the list's contents unchanged.
            // Empty strings fail the same way as null.
            if (string.IsNullOrEmpty(Token))
            {
                throw new ArgumentException("Token is null");
            }

            if (string.IsNullOrEmpty(SignatureMethod))
            {
                throw new ArgumentException("SignatureMethod is null");
            }

            if (string.IsNullOrEmpty(Timestamp))
            {
                throw new ArgumentException("Timestamp is null");
            }

            if (string.IsNullOrEmpty(Nonce))
            {
                throw new ArgumentException("Nonce is null");
            }

            // Signature and TokenSecret are never added. The add order is not name order.
            parameters.Add(new Parameter("token", this.Token));
            parameters.Add(new Parameter("signature_method", this.SignatureMethod));
            parameters.Add(new Parameter("nonce", this.Nonce));
            parameters.Add(new Parameter("timestamp", this.Timestamp));
        }

        /// <summary>
        /// The init from web request.
        /// </summary>
        /// <param name="Request">
        /// The request.
        /// </param>
        /// <returns>
        /// Returns the value.
        /// </returns>
        public bool InitFromWebRequest(HttpRequest Request)
        {
            // result counts values found and count counts lookups attempted. The method returns
            // true only when all five values were found.
            var result = 0;
            var count = 0;

            // Each lookup overwrites its field, so a missing value resets that field to null. An
            // empty string counts as found.
            this.GetQueryString(Request, "token", ref this._Token, ref result, ref count);
            this.GetQueryString(Request, "signature", ref this._Signature, ref result, ref count);
            this.GetQueryString(Request, "signature_method", ref this._SignatureMethod, ref result, ref count);
            this.GetQueryString(Request, "timestamp", ref this._Timestamp, ref result, ref count);
            this.GetQueryString(Request, "nonce", ref this._Nonce, ref result, ref count);

            return result == count;
        }

        /// <summary>
        /// The get query string.
        /// </summary>
        /// <param name="request">
        /// The request.
        /// </param>
        /// <param name="name">
        /// The name.
        /// </param>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <param name="result">
        /// The result.
        /// </param>
        /// <param name="count">
        /// The count.
        /// </param>
        private void GetQueryString(HttpRequest request, string name, ref string value, ref int result, ref int count)
        {
            // A null request throws on the first lookup, before any field is changed.
            if (request == null)
            {
                throw new ArgumentNullException("Request");
            }

            try
            {
                // The method match ignores case. GET reads only the query string and POST only the
                // form body. Any other method finds nothing, so the call returns false.
                if (request.HttpMethod.ToUpper() == "GET")
                {
                    value = request.QueryString[name];
                }
                else if (request.HttpMethod.ToUpper() == "POST")
                {
                    value = request.Form[name];
                }
                else
                {
                    value = null;
                }

                if (value != null)
                {
                    result += 1;
                }
            }
            catch
            {
                this.Token = null;
            }
            finally
            {
                // Counted in finally, so a lookup that throws still counts as attempted and makes
                // the result false.
                count += 1;
            }
        }

        #endregion
    }
}
