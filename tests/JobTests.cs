using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class JobTests
{
	[Fact]
	public void Search_shows_the_summary_and_five_thumbnails()
	{
		using (var g = new Game().Begin().Search("mirror"))
		{
			Assert.Equal("12条目已找到。 访问权限受限 可访问前5 项条目。", g.Text("Summary"));
			Assert.Equal(5, Host.Find("ResultPanel").transform.childCount);
		}
	}
}
