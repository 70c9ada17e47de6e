/*
 * Drives the UID02168A page through ASP.NET requests and checks both the HTML it returns and the
 * rows left in the tables. Each test posts form fields for a live block, DEMO in most and GUEST or
 * NOBODY for rights, then reads the page back through Field, Errors and the helpers below, or the
 * tables through Sql. xUnit builds a new instance for every test, so the ScreenFixture constructor
 * gives each test a fresh database with A1 Apple, B2 Banana and C3 Cherry, and settings or rows
 * one test inserts never reach another.
 */
using System.Text.RegularExpressions;
using System.Web;
using Xunit;

namespace UID02168A.Tests
{
	public class ScreenTests : ScreenFixture
	{
		/// <summary>
		/// Field gives null when the page has no input of that name and "" when the input is empty,
		/// so these helpers tell a missing control from an empty one.
		/// </summary>
		private static string Code(string cHtml)
		{
			return Field(cHtml, "Txt_ITEMTPM_ITEMTP_CODE");
		}

		private static string Name(string cHtml)
		{
			return Field(cHtml, "Txt_ITEMTPM_ITEMTP_NAME01");
		}

		/// <summary>
		/// Without RegexOptions.Singleline the dot stops at a line break, so the list must sit on
		/// one line; the greedy .* runs to its last &lt;/table&gt;.
		/// </summary>
		private static string List(string cHtml)
		{
			return Regex.Match(cHtml, "<table class=\"list\">.*</table>").Value;
		}

		[Fact]
		public void OpenShowsTabToolbarLookupFormAndList()
		{
			// Adds X10 to X30, 21 rows for 24 in all, while the page is expected to show only 15
			// formaction buttons.
			Sql("WITH RECURSIVE N(I) AS (SELECT 10 UNION ALL SELECT I + 1 FROM N WHERE I < 30) INSERT INTO ITEMTPM (ITEMTP_CODE, ITEMTP_NAME01) SELECT 'X' || I, 'Item ' || I FROM N");
			string cHtml = Page("DEMO", "ZZLiveBlock=DEMO");
			Assert.Contains("value=\"RETRIEVE;ACTIVETAB\"", cHtml);
			Assert.Contains("value=\"RETRIEVE;FIRST\"", cHtml);
			Assert.DoesNotContain("value=\"UPDATE;\"", cHtml);
			Assert.Equal("", Field(cHtml, "Txt_Quick_Lookup"));
			Assert.Contains("<th>Item type name *</th>", cHtml);
			Assert.Contains("Security code 1", cHtml);
			Assert.Equal(15, Regex.Matches(List(cHtml), "formaction=").Count);
		}

		[Fact]
		public void RetrieveShowsTheTypedCodeAndMarksItInTheList()
		{
			string cHtml = Post("ZZEventArgs", "RETRIEVE;", "Txt_ITEMTPM_ITEMTP_CODE", "B2");
			Assert.Equal("Banana", Name(cHtml));
			Assert.Contains("value=\"UPDATE;\"", cHtml);
			Assert.Matches("<tr class=\"pointer\">.*?<td>B2</td>", List(cHtml));
			// A link opens the screen on a code, on the first request only.
			Assert.Equal("Cherry", Name(Page("DEMO", "ZZLiveBlock=DEMO&ZZEventArgs=RETRIEVE%3B&lnk_ITEMTPM_ITEMTP_CODE=C3")));
			// This is a POST carrying both codes, so the typed A1 is expected to win over the
			// link's C3.
			Assert.Equal("Apple", Name(Post("ZZEventArgs", "RETRIEVE;", "Txt_ITEMTPM_ITEMTP_CODE", "A1", "lnk_ITEMTPM_ITEMTP_CODE", "C3")));
		}

		[Fact]
		public void NavigationFollowsTheOrderAndReportsTheEnds()
		{
			Assert.Equal("A1", Code(Post("ZZEventArgs", "RETRIEVE;FIRST")));
			Assert.Equal("B2", Code(Post("ZZEventArgs", "RETRIEVE;NEXT", "Txt_ITEMTPM_ITEMTP_CODE", "A1")));
			Assert.Equal("C3", Code(Post("ZZEventArgs", "RETRIEVE;LAST")));
			Assert.Equal("B2", Code(Post("ZZEventArgs", "RETRIEVE;PREV", "Txt_ITEMTPM_ITEMTP_CODE", "C3")));
			// CANCEL is expected to show A1, the first row, not the typed C3.
			Assert.Equal("A1", Code(Post("ZZEventArgs", "RETRIEVE;CANCEL", "Txt_ITEMTPM_ITEMTP_CODE", "C3")));
			// Errors gives the inner HTML of the exceptions list, or "" without one, so this exact
			// match proves NEXT from the last row raises only this error.
			Assert.Equal("<li>ITEMTP_CODE DataEOF</li>", Errors(Post("ZZEventArgs", "RETRIEVE;NEXT", "Txt_ITEMTPM_ITEMTP_CODE", "C3")));
			Assert.Contains("DataBOF", Errors(Post("ZZEventArgs", "RETRIEVE;PREV", "Txt_ITEMTPM_ITEMTP_CODE", "A1")));
			// ZZSetting.getBoolean is true only for YES, so NO reverses the order: FIRST gives C3,
			// NEXT from C3 gives B2 and LAST gives A1.
			Sql("INSERT INTO ZZSETTING VALUES ('ZZOrderByAsc', 'NO')");
			Assert.Equal("C3", Code(Post("ZZEventArgs", "RETRIEVE;FIRST")));
			Assert.Equal("B2", Code(Post("ZZEventArgs", "RETRIEVE;NEXT", "Txt_ITEMTPM_ITEMTP_CODE", "C3")));
			Assert.Equal("A1", Code(Post("ZZEventArgs", "RETRIEVE;LAST")));
			Sql("DELETE FROM ITEMTPM");
			Assert.Contains("DataBlank", Errors(Post("ZZEventArgs", "RETRIEVE;LAST")));
		}

		[Fact]
		public void LookupOnAnyColumnFindsAndFiltersTheList()
		{
			// Among A1, B2, C3 and the three names only B2 contains "2" and only Cherry contains
			// "erry", so each lookup has one match.
			Assert.Equal("B2", Code(Post("ZZEventArgs", "RETRIEVE;LOOKUP", "Txt_Quick_Lookup", "2")));
			string cHtml = Post("ZZEventArgs", "RETRIEVE;LOOKUP", "Txt_Quick_Lookup", "erry");
			Assert.Equal("C3", Code(cHtml));
			Assert.Contains("<td>Cherry</td>", List(cHtml));
			Assert.DoesNotContain("<td>Apple</td>", List(cHtml));
		}

		[Fact]
		public void LookupOnAChosenColumnWhenAnyColumnIsOff()
		{
			Sql("INSERT INTO ZZSETTING VALUES ('ZZLOOKUP_ANY_COLUMN', 'NO')");
			string cHtml = Post("ZZEventArgs", "RETRIEVE;LOOKUP", "Txt_Quick_Lookup", "an", "Txt_Quick_Field", "ITEMTPM.ITEMTP_NAME01");
			Assert.Contains("<option value=\"ITEMTPM.ITEMTP_NAME01\" selected>Item type name</option>", cHtml);
			Assert.Equal("B2", Code(cHtml));
			Assert.DoesNotContain("<td>Cherry</td>", List(cHtml));
			// No code contains "an", so the lookup finds nothing: the name stays empty although C3
			// is typed, and Banana leaves the list.
			cHtml = Post("ZZEventArgs", "RETRIEVE;LOOKUP", "Txt_Quick_Lookup", "an", "Txt_Quick_Field", "ITEMTPM.ITEMTP_CODE", "Txt_ITEMTPM_ITEMTP_CODE", "C3");
			Assert.Equal("", Name(cHtml));
			Assert.DoesNotContain("<td>Banana</td>", List(cHtml));
			// A column that is not the entity's own is left out of the lookup and of the list.
			cHtml = Post("ZZEventArgs", "RETRIEVE;LOOKUP", "Txt_Quick_Lookup", "an", "Txt_Quick_Field", "ZZLIVE.LOGON_ID");
			Assert.Equal("A1", Code(cHtml));
			Assert.Contains("<td>Cherry</td>", List(cHtml));
			// A posted column list that is not made of the offered columns does not filter the list.
			cHtml = Post("ZZEventArgs", "RETRIEVE;LOOKUP", "Txt_Quick_Lookup", "an", "Txt_Quick_Field", "ITEMTPM.ITEMTP_NAME01;ITEMTP_CODE");
			Assert.Contains("<td>Cherry</td>", List(cHtml));
		}

		[Fact]
		public void PickupRetrievesTheChosenListRow()
		{
			// Reads the query of the list button in the row whose next cell is C3, decoding its
			// HTML entities so it can be sent again.
			string cAction = HttpUtility.HtmlDecode(Regex.Match(List(Page("DEMO", "ZZLiveBlock=DEMO")), "formaction=\"UID02168A.aspx\\?([^\"]*)\">&gt;</button></td><td>C3<").Groups[1].Value);
			Assert.Equal("Cherry", Name(Page("DEMO", cAction, "Txt_ITEMTPM_ITEMTP_CODE", "A1")));
		}

		[Fact]
		public void ActiveTabRestoresTheLookupAndTheRecord()
		{
			// The hidden Pnl_UID02168A value carries the page state; posted alone with ACTIVETAB
			// it must restore the lookup text, the record C3 and the filtered list.
			string cPanel = Field(Post("ZZEventArgs", "RETRIEVE;LOOKUP", "Txt_Quick_Lookup", "erry"), "Pnl_UID02168A");
			string cHtml = Post("ZZEventArgs", "RETRIEVE;ACTIVETAB", "Pnl_UID02168A", cPanel);
			Assert.Equal("erry", Field(cHtml, "Txt_Quick_Lookup"));
			Assert.Equal("C3", Code(cHtml));
			Assert.DoesNotContain("<td>Apple</td>", List(cHtml));
		}

		[Fact]
		public void AddNewStoresTheItemTypeWithStamps()
		{
			// The spaces around D4 are expected to be trimmed, since the check below looks for
			// ITEMTP_CODE = 'D4'.
			string cHtml = Post("ZZEventArgs", "ADDNEW;", "Txt_ITEMTPM_ITEMTP_CODE", " D4 ", "Txt_ITEMTPM_ITEMTP_NAME01", "Date");
			Assert.Equal("", Errors(cHtml));
			Assert.Contains("<span id=\"Txt_ITEMTPM_UZADD_USER\">ADMIN</span>", cHtml);
			// Sql gives "" when no row matches, so this fails unless D4 holds ADMIN, HQ and 50 and
			// a ZADD_DATE shaped like yyyy-MM-dd HH:mm:ss, each _ standing for one character.
			Assert.Equal("Date|ADMIN|HQ|50", Sql("SELECT ITEMTP_NAME01 || '|' || ZADD_USER || '|' || ZSECURITY_CODE1 || '|' || ZSECURITY_RIGHT FROM ITEMTPM WHERE ITEMTP_CODE = 'D4' AND ZADD_DATE LIKE '2___-__-__ __:__:__'"));
			Assert.Equal("<li>ITEMTP_CODE DataMiss</li><li>ITEMTP_NAME01 DataMiss</li>", Errors(Post("ZZEventArgs", "ADDNEW;")));
			Assert.Equal("<li>ITEMTP_CODE DataExist</li>", Errors(Post("ZZEventArgs", "ADDNEW;", "Txt_ITEMTPM_ITEMTP_CODE", "A1", "Txt_ITEMTPM_ITEMTP_NAME01", "Again")));
			Assert.Equal("Apple", Sql("SELECT ITEMTP_NAME01 FROM ITEMTPM WHERE ITEMTP_CODE = 'A1'"));
		}

		[Fact]
		public void UpdateStoresTheNameWithTheChangeStamp()
		{
			Assert.Equal("", Errors(Post("ZZEventArgs", "UPDATE;", "Txt_ITEMTPM_ITEMTP_CODE", "B2", "Txt_ITEMTPM_ITEMTP_NAME01", "Blueberry")));
			// The row counts only if the update also stamped a change date.
			Assert.Equal("Blueberry|ADMIN", Sql("SELECT ITEMTP_NAME01 || '|' || ZCHG_USER FROM ITEMTPM WHERE ITEMTP_CODE = 'B2' AND ZCHG_DATE <> ''"));
			Assert.Contains("DataNotFd", Errors(Post("ZZEventArgs", "UPDATE;", "Txt_ITEMTPM_ITEMTP_CODE", "Z9", "Txt_ITEMTPM_ITEMTP_NAME01", "Zucchini")));
			Assert.Contains("ITEMTP_NAME01 DataMiss", Errors(Post("ZZEventArgs", "UPDATE;", "Txt_ITEMTPM_ITEMTP_CODE", "B2")));
			// Neither failed update may have stored anything.
			Assert.Equal("Blueberry", Sql("SELECT ITEMTP_NAME01 FROM ITEMTPM WHERE ITEMTP_CODE = 'B2'"));
		}

		[Fact]
		public void DeleteRemovesTheRowAndShowsTheNext()
		{
			string cHtml = Post("ZZEventArgs", "DELETE;", "Txt_ITEMTPM_ITEMTP_CODE", "B2");
			Assert.Equal("C3", Code(cHtml));
			Assert.Equal("0", Sql("SELECT COUNT(*) FROM ITEMTPM WHERE ITEMTP_CODE = 'B2'"));
			Assert.Equal("<li>ITEMTP_CODE DataNotFd</li>", Errors(Post("ZZEventArgs", "DELETE;", "Txt_ITEMTPM_ITEMTP_CODE", "B2")));
		}

		[Fact]
		public void DefaultFillsTheConfiguredValues()
		{
			string cHtml = Post("ZZEventArgs", "DEFAULT;", "Txt_ITEMTPM_ITEMTP_CODE", "D4");
			Assert.Equal("D4", Code(cHtml));
			// The typed D4 is kept and the name comes from the configured default.
			Assert.Equal("New item type", Name(cHtml));
		}

		[Fact]
		public void UserDefinedActionPassesThroughWithoutStoring()
		{
			string cHtml = Post("ZZEventArgs", "APPROVE;X", "Txt_ITEMTPM_ITEMTP_CODE", "A1", "Txt_ITEMTPM_ITEMTP_NAME01", "Avocado");
			Assert.Equal("", Errors(cHtml));
			Assert.Equal("Avocado", Name(cHtml));
			Assert.Equal("Apple", Sql("SELECT ITEMTP_NAME01 FROM ITEMTPM WHERE ITEMTP_CODE = 'A1'"));
		}

		[Fact]
		public void EachActionNeedsItsRight()
		{
			Assert.Equal("<li>UID02168A NotAddnewRight</li>", Errors(Page("GUEST", "", "ZZEventArgs", "ADDNEW;", "Txt_ITEMTPM_ITEMTP_CODE", "G1", "Txt_ITEMTPM_ITEMTP_NAME01", "Guava")));
			Assert.Equal("<li>UID02168A NotUpdateRight</li>", Errors(Page("GUEST", "", "ZZEventArgs", "UPDATE;", "Txt_ITEMTPM_ITEMTP_CODE", "A1", "Txt_ITEMTPM_ITEMTP_NAME01", "Guava")));
			Assert.Equal("<li>UID02168A NotDeleteRight</li>", Errors(Page("GUEST", "", "ZZEventArgs", "DELETE;", "Txt_ITEMTPM_ITEMTP_CODE", "A1")));
			// A count of 3 shows Guava was not added, and MIN of Apple shows A1 was not renamed,
			// since a renamed A1 would leave Banana lowest.
			Assert.Equal("3|Apple", Sql("SELECT COUNT(*) || '|' || MIN(ITEMTP_NAME01) FROM ITEMTPM"));
			string cHtml = Page("GUEST", "", "ZZEventArgs", "RETRIEVE;FIRST");
			Assert.Equal("A1", Code(cHtml));
			Assert.DoesNotContain("Security code", cHtml);
			Assert.Equal("<li>UID02168A NotAccessRight</li>", Errors(Page("NOBODY", "", "ZZEventArgs", "RETRIEVE;FIRST")));
		}

		[Fact]
		public void DataRightHidesRowsOfOtherSecurityCodes()
		{
			Sql("INSERT INTO ITEMTPM (ITEMTP_CODE, ITEMTP_NAME01, ZSECURITY_CODE1) VALUES ('B5', 'Secret', 'OT')");
			Assert.Equal("", Name(Post("ZZEventArgs", "RETRIEVE;", "Txt_ITEMTPM_ITEMTP_CODE", "B5")));
			// B5 sorts between B2 and C3, so landing on C3 shows the OT row is passed over.
			Assert.Equal("C3", Code(Post("ZZEventArgs", "RETRIEVE;NEXT", "Txt_ITEMTPM_ITEMTP_CODE", "B2")));
			Assert.Equal("", Name(Post("ZZEventArgs", "RETRIEVE;LOOKUP", "Txt_Quick_Lookup", "Secret")));
			Assert.Contains("DataNotFd", Errors(Post("ZZEventArgs", "UPDATE;", "Txt_ITEMTPM_ITEMTP_CODE", "B5", "Txt_ITEMTPM_ITEMTP_NAME01", "Open")));
			Assert.Contains("DataNotFd", Errors(Post("ZZEventArgs", "DELETE;", "Txt_ITEMTPM_ITEMTP_CODE", "B5")));
			Assert.Equal("Secret", Sql("SELECT ITEMTP_NAME01 FROM ITEMTPM WHERE ITEMTP_CODE = 'B5'"));
		}

		[Fact]
		public void UserDefinedFieldsGetControlsByType()
		{
			Sql("INSERT INTO ZZCDF (UID_CODE, CDF_CODE, CDF_NAME01, CDF_TP_CODE, COLUMN_NULLABLE, LABEL_ID, ORDINAL) VALUES "
				+ "('UID02168A', 'D1', 'Due', 'D', 'YES', '', 1), ('UID02168A', 'L1', 'Active', 'L', 'YES', '', 2), "
				+ "('UID02168A', 'N1', 'Weight', 'N', 'YES', '', 3), ('UID02168A', 'T1', '', '', 'NO', 'lbl_ITEMTP_NAME01', 4)");
			string cHtml = Post("Txt_CDF_T1", "Note");
			Assert.Contains("<th>Due</th><td><input type=\"date\" name=\"Txt_CDF_D1\"", cHtml);
			Assert.Contains("<th>Active</th><td><input type=\"checkbox\" name=\"Txt_CDF_L1\"", cHtml);
			Assert.Contains("<th>Weight</th><td><input type=\"number\" name=\"Txt_CDF_N1\"", cHtml);
			// T1 has no name of its own and takes the caption of lbl_ITEMTP_NAME01; it alone has
			// COLUMN_NULLABLE NO and carries the asterisk.
			Assert.Contains("<th>Item type name *</th><td><input type=\"text\" name=\"Txt_CDF_T1\" value=\"Note\"", cHtml);
		}

		[Fact]
		public void StatusValuesAreKeptAcrossAPostback()
		{
			string cHtml = Post("ZZEventArgs", "RETRIEVE;FIRST", "ZZEventStage", "S1", "LOGON_LANG", "KO", "Other", "x");
			Assert.Equal("DEMO", Field(cHtml, "ZZLiveBlock"));
			Assert.Equal("S1", Field(cHtml, "ZZVIEW_STAGEU_CODE"));
			Assert.Equal("KO", Field(cHtml, "LOGON_LANG"));
			// Neither the action nor unknown fields such as Other may come back as hidden fields.
			Assert.DoesNotContain("type=\"hidden\" name=\"ZZEventArgs\"", cHtml);
			Assert.DoesNotContain("name=\"Other\"", cHtml);
		}
	}
}
