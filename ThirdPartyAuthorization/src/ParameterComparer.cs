namespace ThirdPartyAuthorization
{
    using System.Collections.Generic;

    /// <summary>Represents the ParameterComparer.</summary>
    public class ParameterComparer : IComparer<Parameter>
    {
        /// <summary>The compare.</summary>
        /// <param name="x">The x.</param>
        /// <param name="y">The y.</param>
        /// <returns>The System.Int32.</returns>
        public int Compare(Parameter x, Parameter y)
        {
            // Sorts by name, then by value for equal names, so duplicate names get a fixed order.
            // string.Compare uses the current culture.
            if (x.Name == y.Name)
            {
                return string.Compare(x.Value, y.Value);
            }

            return string.Compare(x.Name, y.Name);
        }
    }
}
