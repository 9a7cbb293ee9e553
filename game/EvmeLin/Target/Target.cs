using UnityEngine;

namespace EvmeLin.Target
{
    /// <summary>
    /// # Target Attribute.
    /// </summary>
    public class Target : PropertyAttribute
    {

        /// <summary>
        /// # Search Everywhere
        /// </summary>
        public bool searchEverywhere;

        /// <summary>
        /// # Constructor
        /// </summary>
        public Target()
        {
            searchEverywhere = false;
        }

        /// <summary>
        /// # Constructor
        /// </summary>
        public Target(bool searchEverywhere)
        {
            this.searchEverywhere = searchEverywhere;
        }

    }

}
