using System.Collections.Generic;
using BusinesEntities;
using Xunit;

namespace WebAPI.Tests
{
    public class BillPrintTests
    {
        [Fact]
        public void OrderBillLines_TakeTheMainImageAndNumberFromZero()
        {
            var order = new Order
            {
                OrderDetails = new List<OrderDetail>
                {
                    new OrderDetail { ImagePath = "old.jpg", OrderImages = new List<OrderImages> { new OrderImages { ImageName = "a.jpg" }, new OrderImages { ImageName = "b.jpg", IsMain = true } } },
                    new OrderDetail { ImagePath = "kept.jpg" },
                    new OrderDetail { ImagePath = "cleared.jpg", OrderImages = new List<OrderImages> { new OrderImages { ImageName = "c.jpg" } } },
                }
            };

            var lines = order.OrderDetailsSingleForPrint();

            Assert.Same(order.OrderDetails, lines);
            Assert.Equal(new[] { "b.jpg", "kept.jpg", null }, lines.ConvertAll(l => l.ImagePath));
            Assert.Equal(new[] { 0, 1, 2 }, lines.ConvertAll(l => l.indexNo));
            Assert.Empty(new Order().OrderDetailsSingleForPrint());
        }
    }
}
