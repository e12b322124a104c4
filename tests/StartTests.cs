using System.Linq;
using Xunit;

public class StartTests
{
	[Fact]
	public void NewGameStartsLoadedWithTheUiSwitchedToLoaded()
	{
		using (var g = new GameRun())
		{
			Assert.True(player.isLoaded);
			Assert.True(ui.ins.myAnim.GetBool("loaded"), string.Join("\n", g.Log));
			g.Wait(2f);
			Assert.Empty(g.Errors);
		}
	}
}
