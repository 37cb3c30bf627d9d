using System;
using SyteVia.Common;
using Xunit;

namespace SelroRex.Tests
{
    public class CommonTests
    {
        [Fact]
        public void SafeValueFallsBackOnBadInput()
        {
            Assert.Equal(5, SafeValue.Int("x", 5));
        }
    }
}
