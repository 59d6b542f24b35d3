/*
 * Declares delegate types for stock data: a change notification that takes a sender and
 * StockChangedEventArgs, and two callbacks that turn a stock symbol string into its StockPosition
 * or its StockPriceHistory.
 */
namespace Synetors.DataAdapters
{
    using System.Windows;
    using Synetors;
    using System.Runtime.CompilerServices;

    [DontObfuscate]
    [WFWidget]
    [XamWidget]
    public delegate void StockChangedEventHandler(object sender, StockChangedEventArgs args);

    [DontObfuscate]
    [WFWidget]
    [XamWidget]
    public delegate StockPosition PopulateStockPositionEventHandler(string stockSymbol);

    [DontObfuscate]
    [WFWidget]
    [XamWidget]
    public delegate StockPriceHistory PopulateStockPricesEventHandler(string stockSymbol);
}
