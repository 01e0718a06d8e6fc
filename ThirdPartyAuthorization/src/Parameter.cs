namespace ThirdPartyAuthorization
{
    /// <summary>Represents a request parameter: a name and its value.</summary>
    public class Parameter
    {
        /// <summary>Initializes a new instance of the <see cref="Parameter"/> class.</summary>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        public Parameter(string name, string value)
        {
            this.Name = name;
            this.Value = value;
        }

        /// <summary>Gets or sets the name.</summary>
        public string Name { get; set; }

        /// <summary>Gets or sets the value.</summary>
        public string Value { get; set; }
    }
}
