/*
 * Checks how GenerateScreenObjects translates expressions and commands. Braced tag references such
 * as {T1} become bare names in the default output. When the second argument is true they become
 * $-prefixed names with mixed-case keywords, and when the third is true a plain name is returned
 * as a tag name. FtGlobal.prefix is static and shared by every test, so each test sets it or
 * relies on the constructor's reset.
 */
using FTConverter.ObjectsScreen;
using Xunit;

namespace FTConverter.Tests
{
    public class ExpressionTests
    {
        private readonly GenerateScreenObjects converter = new GenerateScreenObjects();

        public ExpressionTests()
        {
            // xUnit builds a new instance for each test, so this reset runs before every test.
            // Without it, a prefix set by ConvertsInEachForm or ConvertsEachCommandForm would
            // carry into later tests.
            FtGlobal.prefix = null;
        }

        [Theory]
        [InlineData("P", "P_T1 > 5 AND NOT P_T2", "$P_T1 > 5 And Not $P_T2", "P_Tank1")]
        [InlineData(null, "T1 > 5 AND NOT T2", "$T1 > 5 And Not $T2", "Tank1")]
        public void ConvertsInEachForm(string prefix, string iws, string vbScript, string tagGenerator)
        {
            // With "P", every tag gets "P_" in front: T1 becomes P_T1, and Tank1 in the third form
            // becomes P_Tank1. With null, names stay as written.
            FtGlobal.prefix = prefix;

            Assert.Equal(iws, converter.ConvertExpression("{T1} > 5 AND NOT {T2}"));
            Assert.Equal(vbScript, converter.ConvertExpression("{T1} > 5 AND NOT {T2}", true));
            Assert.Equal(tagGenerator, converter.ConvertExpression("Tank1", false, true));
        }

        /// <summary>
        /// Word operators match in any case: or, And, eq, NE, lt, GT, LE and ge all map to their
        /// symbols. MOD and % both become % in the default form and Mod in the $ form. In the last
        /// row, :: and [ are dropped, while ], : and \ become underscores; the dot in Level.Value
        /// is kept.
        /// </summary>
        [Theory]
        [InlineData("{A} || {B} && !{C}", "A OR B AND NOT C", "$A Or $B And Not $C")]
        [InlineData("{A} or {B} And not {C}", "A OR B AND NOT C", "$A Or $B And Not $C")]
        [InlineData("{A} == 1 OR {A} eq 2 OR {A} != 3 OR {A} NE 4 OR {A} <> 5", "A = 1 OR A = 2 OR A <> 3 OR A <> 4 OR A <> 5", "$A = 1 Or $A = 2 Or $A <> 3 Or $A <> 4 Or $A <> 5")]
        [InlineData("{A} < 1 AND {A} lt 2 AND {A} > 3 AND {A} GT 4", "A < 1 AND A < 2 AND A > 3 AND A > 4", "$A < 1 And $A < 2 And $A > 3 And $A > 4")]
        [InlineData("{A} <= 1 AND {A} LE 2 AND {A} >= 3 AND {A} ge 4 AND {A} = 5", "A <= 1 AND A <= 2 AND A >= 3 AND A >= 4 AND A = 5", "$A <= 1 And $A <= 2 And $A >= 3 And $A >= 4 And $A = 5")]
        [InlineData("{A} + 2.5 - {B} * 3 / 4 MOD 5 % 6", "A + 2.5 - B * 3 / 4 % 5 % 6", "$A + 2.5 - $B * 3 / 4 Mod 5 Mod 6")]
        [InlineData("-{A} * ({B} + 2) = \"ON\"", "-A * (B + 2) = \"ON\"", "-$A * ($B + 2) = \"ON\"")]
        [InlineData("{::[PLC]N7:0} + {Tank\\Level.Value}", "PLC_N7_0 + Tank_Level.Value", "$PLC_N7_0 + $Tank_Level.Value")]
        public void ConvertsEachOperatorFamilyAndOperand(string expression, string iws, string vbScript)
        {
            Assert.Equal(iws, converter.ConvertExpression(expression));
            Assert.Equal(vbScript, converter.ConvertExpression(expression, true));
        }

        [Theory]
        [InlineData("NOT {A} = 1 AND {B} + 1 * 2 > 3 OR ((1))")]
        [InlineData("- -{A} mod 2")]
        public void AcceptsWhatThePrecedenceAllows(string expression)
        {
            // Only the absence of the marker is checked here, not the translated text.
            Assert.DoesNotContain("EXPRESSION_NOT_SUPPORTED", converter.ConvertExpression(expression));
        }

        /// <summary>
        /// The rows cover a dangling operator, NOT right of a comparison, chained comparisons, a
        /// bare word outside braces, unclosed braces, quotes or parentheses, an unknown word
        /// operator and two operands with nothing between them.
        /// </summary>
        [Theory]
        [InlineData("{A} +")]
        [InlineData("{A} = NOT {B}")]
        [InlineData("{A} < {B} < {C}")]
        [InlineData("Tank1")]
        [InlineData("{A")]
        [InlineData("\"ON")]
        [InlineData("(1 + 2")]
        [InlineData("{A} ORB {B}")]
        [InlineData("{A} {B}")]
        public void AnUnsupportedTextGivesTheMarker(string expression)
        {
            // On failure the input comes back unchanged after the marker, so it stays readable in
            // the output.
            Assert.Equal("//EXPRESSION_NOT_SUPPORTED: " + expression, converter.ConvertExpression(expression));
        }

        /// <summary>
        /// Null and empty pass through. Set splits tag and value on any run of spaces. Toggle
        /// assigns the tag's own negation. DISPLAY quotes the rest of the line, spaces included. A
        /// bare expression is converted in the $ form.
        /// </summary>
        [Theory]
        [InlineData(null, null)]
        [InlineData("", "")]
        [InlineData("Set {A} {B} + 1", "$P_A = $P_B + 1")]
        [InlineData("set  {A}  1", "$P_A = 1")]
        [InlineData("Toggle {A}", "$P_A = Not $P_A")]
        [InlineData("DISPLAY Main Menu", "$Open(\"Main Menu\")")]
        [InlineData("{A}", "$P_A")]
        public void ConvertsEachCommandForm(string command, string expected)
        {
            FtGlobal.prefix = "P";

            Assert.Equal(expected, converter.ConvertCommand(command));
        }
    }
}
