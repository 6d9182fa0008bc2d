using TELVINO.ConTeSt.PlotBaseGUIWPF;
using Xunit;

namespace TELVINO.ConTeSt.Tests
{
  public class PlotBaseGUIWPFTests
  {
    [Fact]
    public void AxesRangeSpanRunsFromMinToMax()
    {
      // The axes draw nothing for a zero span and scale their ticks by the span.
      Assert.Equal(8, new PBAxesRange(-3, 5).Span);
      Assert.Equal(0, new PBAxesRange(2, 2).Span);
    }
  }
}
