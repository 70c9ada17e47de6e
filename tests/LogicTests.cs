/*
 * Calls the screen's search logic directly in the application's domain and checks its rows:
 * filters, a row's PK_DATA, the access right and how many rows the caller's Top lets through.
 */
using Dot.StreamObject;
using Ixlelin.Framework;
using Ixlelin.Framework.Business;
using Ixlelin.UserPanel;
using Xunit;

namespace UID02168A.Tests
{
	public class LogicTests : ScreenFixture
	{
		private static UID02168AE Search(string cLOGON_ID, params string[] cFilters)
		{
			UID02168AM objLogic = new UID02168AM();
			objLogic.Trans = new StreamContext("IXLELIN");
			objLogic.ZZLOGON_ID = cLOGON_ID;
			objLogic.Initialize();
			XEventArgs objEventArgs = new XEventArgs();
			objEventArgs.Top = 15;
			// Filters come in name, value pairs as T1/V1, T2/V2 and so on, and an odd count throws
			// at cFilters[i + 1].
			for (int i = 0; i < cFilters.Length; i += 2)
			{
				objEventArgs.Data["T" + (i / 2 + 1)] = cFilters[i];
				objEventArgs.Data["V" + (i / 2 + 1)] = cFilters[i + 1];
			}
			return objLogic.Search(objEventArgs, new UID02168AE());
		}

		[Fact]
		public void SearchFiltersOnTheQueryColumnsAndGivesPkData()
		{
			InApplication(CheckSearch);
		}

		private static void CheckSearch()
		{
			Assert.Equal(3, Search("ADMIN").Wxf.Rows.Count);
			// Name "an" and code "B" both fit only Banana, and ZADD_USER is not among the query's
			// columns, so its value filters nothing.
			UID02168AE objEntity = Search("ADMIN", "ITEMTPM.ITEMTP_NAME01", "an", "ZADD_USER", "nobody", "ITEMTP_CODE", "B");
			VContexts objRow = Assert.Single(objEntity.Wxf.Rows);
			Assert.Equal("Banana", objRow["ITEMTP_NAME01"]);
			Assert.Equal(ZZGeneral.Base64Encoder("ITEMTP_CODE=B2"), objRow["PK_DATA"]);
			Assert.Empty(Search("ADMIN", "ITEMTP_CODE", "Z").Wxf.Rows);
			Assert.Equal("NotAccessRight", Assert.Single(Search("NOBODY").Exceptions).Logistic);
			// Search reads as many rows as the caller's Top asks for, beyond ten.
			Sql("WITH RECURSIVE N(I) AS (SELECT 10 UNION ALL SELECT I + 1 FROM N WHERE I < 19) INSERT INTO ITEMTPM (ITEMTP_CODE, ITEMTP_NAME01) SELECT 'X' || I, 'Item ' || I FROM N");
			// Ten rows X10 to X19 make 13, all within Top 15.
			Assert.Equal(13, Search("ADMIN").Wxf.Rows.Count);
		}
	}
}
