using System;

namespace Tallalix.Foundation.Utility
{
    /// <summary>
    /// Contains the definition of a signature.
    /// </summary>
    public class Signature
    {
        #region Properties

        /// <summary>
        /// Key of a definiation
        /// </summary>
        public string Key { get; private set; }

        /// <summary>
        /// Type of an signature definition.
        /// </summary>
        public SignatureType Type { get; private set; }

        #endregion

        #region Constructor

        public Signature()
        {

        }

        /// <summary>
        /// Key and Type can be set only here. The parameterless constructor leaves Key null and
        /// Type at its default.
        /// </summary>
        public Signature(string key, SignatureType type)
        {
            this.Key = key;
            this.Type = type;
        }
        #endregion

        #region Methods

        public override string ToString()
        {
            return string.Format("{0}: {1}", this.Type, this.Key);
        }

        #endregion
    }
}
