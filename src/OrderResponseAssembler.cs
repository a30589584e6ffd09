/*
 * Wraps whatever a conversion produces into an order response. The type parameter fixes which
 * entity the conversion handles, so an assembler serves either sales orders or shipments. The
 * conversion is given at construction or later through SetConversion, and the assembler itself
 * does no mapping.
 */
using System.Collections.Generic;
using System.Xml.Schema;
using Newtonsoft.Json;
using PX.Data;
using PX.Objects.SO;

namespace DorriDor
{
    /// <summary>
    /// Provides order response assembler.
    /// </summary>
    /// <typeparam name="TEntity">The entity type.</typeparam>
    /// <seealso cref="ISSOrderResponseAssembler{TEntity}"/>
    public class OrderResponseAssembler<TEntity> : ISSOrderResponseAssembler<TEntity>
    {
        private ISSOrderConversion<TEntity> _conversion;

        /// <summary>
        /// This constructor leaves no conversion, so SetConversion must be called before
        /// AssembleOrderResponse, which calls straight into _conversion.
        /// </summary>
        public OrderResponseAssembler()
        {
        }

        public OrderResponseAssembler(ISSOrderConversion<TEntity> conversion)
        {
            _conversion = conversion;
        }

        /// <summary>
        /// Sets the conversion.
        /// </summary>
        /// <param name="conversion">The conversion.</param>
        public void SetConversion(ISSOrderConversion<TEntity> conversion) => _conversion = conversion;

        /// <summary>
        /// Assembles the order response.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns></returns>
        public ISSOrderResponse AssembleOrderResponse(ISSAssembleRequest<TEntity> request)
        {
            // All selection and mapping happen in the conversion; this method only wraps the
            // resulting list, which can be empty when every entity was dropped, in an
            // SSDorriDorOrderResponse.
            List<SSOrder> ssOrders = _conversion.AssembleOrderList(request);

            var orderResponse = new SSDorriDorOrderResponse
            {
                Orders = ssOrders
            };

            return orderResponse;
        }
    }
}
