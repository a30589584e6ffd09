/*
 * Declares contracts for building a paged order response: a conversion prepares a request holding
 * a filter and entities, then turns it into a list of SSOrder; an assembler is given a conversion
 * and yields a response carrying orders, a page count and XML text. Logger contracts carry a
 * format provider, a Serilog logger and per-request properties.
 */
namespace DorriDor
{
  using System;
  using PX.Data;
  using System.Collections.Generic;
  using Autofac;
  using CommonServiceLocator;
  using Serilog.Core;

  public interface ISSAssembleRequest<TEntity>
  {
    SSOrderFilter Filter { get; set; }
    IEnumerable<TEntity> Entities { get; set; }
  }

  public interface ISSLoggerContext
  {
    IFormatProvider FormatProvider { get; set; }
  }
  
  public interface ISSLoggerProperties
  {
    string SalesOrderNbr { get; set; }
    string ShipmentNbr { get; set; }
    int RequestId { get; set; }
    string EntityType { get; set; }
    string ActionName { get; set; }
    string ShipNotifyData { get; set; }
  }
  
  public interface ISSOrderConversion<TEntity>
  {
    /// <summary>
    /// pageCount is passed by ref, so an implementation can hand a page count back to the caller
    /// along with the request built under maxOrdersOnPage.
    /// </summary>
    ISSAssembleRequest<TEntity> PrepareAssemblyRequest(SSOrderResponseAssemblyInq graph, int maxOrdersOnPage, ref int pageCount);
    List<SSOrder> AssembleOrderList(ISSAssembleRequest<TEntity> request);
  }
  public interface ISSOrderResponse
  {
    List<SSOrder> Orders { get; set; }
    int Pages { get; set; }
    string ToXml();
  }

  public interface ISSOrderResponseAssembler<TEntity>
  {
    void SetConversion(ISSOrderConversion<TEntity> conversion);
    ISSOrderResponse AssembleOrderResponse(ISSAssembleRequest<TEntity> request);
  }

  public interface ISSSimpleLogger
  {
    Logger Logger { get; set; }
  }
}
