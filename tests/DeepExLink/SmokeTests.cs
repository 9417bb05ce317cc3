using Xunit;
namespace ScientificComputing.Tests.DeepExLink
{
    public class SmokeTests
    {
        [Fact]
        public void Works() { Assert.Equal(1.0, ValriLix.Util.DegToRad(180) / System.Math.PI, 6); }
    }
}
