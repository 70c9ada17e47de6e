using Xunit;

namespace UID02168A.Tests
{
	public class ScreenTests : ScreenFixture
	{
		[Fact]
		public void OpenShowsTabToolbarLookupFormAndList()
		{
			string cHtml = Page("DEMO", "ZZLiveBlock=DEMO");
			Assert.Contains("value=\"RETRIEVE;ACTIVETAB\"", cHtml);
			Assert.Contains("value=\"RETRIEVE;FIRST\"", cHtml);
			Assert.Contains("Item type name *", cHtml);
			Assert.Equal("", Field(cHtml, "Txt_Quick_Lookup"));
			Assert.Contains("Security code 1", cHtml);
			Assert.Contains("<td>Cherry</td>", cHtml);
		}
	}
}
