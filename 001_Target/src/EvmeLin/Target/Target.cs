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
            // The parameterless form leaves searchEverywhere false.
            searchEverywhere = false;
        }

        /// <summary>
        /// # Constructor
        /// </summary>
        public Target(bool searchEverywhere)
        {
            // Passing true opts in explicitly.
            this.searchEverywhere = searchEverywhere;
        }

    }

}
