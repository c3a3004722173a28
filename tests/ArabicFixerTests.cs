/*
 * Checks that ArabicFixer.Fix turns Arabic and Urdu text into contextual presentation forms and
 * reverses each Arabic run for left-to-right display. Its two flags control kept tashkeel and
 * converted digits.
 */
using ArabicSupport;
using Xunit;

namespace Tests
{
	public class ArabicFixerTests
	{
		[Fact]
		public void LettersTakeTheirContextualFormsAndLamAlefJoins()
		{
			// كتاب: kaf initial, teh medial, alef final, beh isolated; shown reversed for left-to-right display
			Assert.Equal("\uFE8F\uFE8E\uFE98\uFEDB", ArabicFixer.Fix("كتاب"));
			// The six letters give five characters because lam and alef merge into a single
			// ligature.
			Assert.Equal("\uFEE1\uFEFC\uFEB4\uFEDF\uFE8D", ArabicFixer.Fix("السلام"));
			// Urdu letters map into the extended presentation-form block.
			Assert.Equal("\uFB8F\uFBFF\uFBAD\uFB68", ArabicFixer.Fix("ٹھیک"));
		}

		[Fact]
		public void TashkeelAndDigitsFollowTheOptions()
		{
			Assert.Equal("\uFE8F\uFE8E\uFE98\uFEDB", ArabicFixer.Fix("كِتَاب", false, false));
			// With tashkeel kept, each mark stays right after its letter in the reversed output.
			Assert.Equal("\uFE8F\uFE8E\uFE98\u064E\uFEDB\u0650", ArabicFixer.Fix("كِتَاب", true, false));
			// Digits keep their own left-to-right order beside the reversed Arabic run.
			Assert.Equal("123 \uFEE1\uFEFC\uFEB3", ArabicFixer.Fix("سلام 123", false, false));
			Assert.Equal("\u0661\u0662\u0663 \uFEE1\uFEFC\uFEB3", ArabicFixer.Fix("سلام 123", false, true));
		}

		[Fact]
		public void LatinTextKeepsItsOrder()
		{
			Assert.Equal("Hello \uFE8E\uFE92\uFEA3\uFEAE\uFEE3 World", ArabicFixer.Fix("Hello مرحبا World"));
			// Text without Arabic letters comes back unchanged, so even its digits are not
			// converted.
			Assert.Equal("Hello World 123", ArabicFixer.Fix("Hello World 123", true, true));
		}
	}
}
