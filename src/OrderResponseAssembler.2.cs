using PX.Data;
using PX.Objects.SO;

namespace DorriDor
{
    /// <summary>
    ///     Assembles an OrderResponse object for the orders exported from Acumatica to Dorridor.
    /// </summary>
    public class OrderResponseAssembler<TEntity> : ISSOrderResponseAssembler<TEntity>
    {
        // Conversion engine. Set through the constructor or the method SetConversion.
        private ISSOrderConversion<TEntity> _conversion;

        /// <summary>
        ///     Default constructor.
        /// </summary>
        public OrderResponseAssembler()
        {
        }

        /// <summary>
        ///     Constructor with parameters.
        /// </summary>
        /// <param name="conversion">Conversion engine object that converts the data to an Order object.</param>
        public OrderResponseAssembler(ISSOrderConversion<TEntity> conversion)
        {
            _conversion = conversion;
        }

        /// <summary>
        ///     Sets the conversion engine.
        /// </summary>
        /// <param name="conversion">Conversion engine.</param>
        public void SetConversion(ISSOrderConversion<TEntity> conversion)
        {
            _conversion = conversion;
        }

        /// <summary>
        ///     Assembles a response object using the cached data and conversion engines.
        /// </summary>
        /// <param name="request">Assemble request.</param>
        /// <returns>Returns the ISSOrderResponse object.</returns>
        public ISSOrderResponse AssembleOrderResponse(ISSAssembleRequest<TEntity> request)
        {
            var convertedOrderList = _conversion.AssembleOrderList(request);

            var response = new SSDorriDorOrderResponse
            {
                Orders = convertedOrderList
            };
            return response;
        }
    }
}
