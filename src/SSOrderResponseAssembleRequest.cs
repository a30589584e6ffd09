using System.Collections.Generic;
using PX.Objects.SO;

namespace DorriDor
{
    /// <summary>
    /// Provides assemble request
    /// </summary>
    /// <seealso cref="ISSAssembleRequest{PX.Objects.SO.SOOrder}" />
    public class SSOrderResponseAssembleRequest : ISSAssembleRequest<SOOrder>
    {
        /// <summary>
        /// Gets or sets the filter.
        /// </summary>
        /// <value>
        /// The filter.
        /// </value>
        public SSOrderFilter Filter { get; set; }

        /// <summary>
        /// Gets or sets the entities.
        /// </summary>
        /// <value>
        /// The entities.
        /// </value>
        public IEnumerable<SOOrder> Entities { get; set; }
    }
}
