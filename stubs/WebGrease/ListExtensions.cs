// Stand-in for the NuGet package WebGrease (the ForEach extension of WebGrease.Css.Extensions).
using System;
using System.Collections.Generic;

namespace WebGrease.Css.Extensions
{
    public static class ListExtensions
    {
        /// <summary>Runs the action on each element, in order (StocksController.StockSubmit.cs: stockData.StockList.ForEach).</summary>
        public static void ForEach<T>(this IEnumerable<T> list, Action<T> action)
        {
            foreach (var item in list) action(item);
        }
    }
}
