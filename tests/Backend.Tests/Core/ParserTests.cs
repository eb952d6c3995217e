/*
 * Parses expression text with ExpressionParser and evaluates it against a stub site, checking
 * results, operator precedence and syntax errors. Site returns fixed values for a few names and
 * records every name it is asked for. Person answers one property and one member function.
 * Malformed text must throw InvalidSyntaxException at a given character index, with the same
 * message that ExpressionExceptionBuilder produces.
 */
using System;
using System.Collections.Generic;
using GarteTo.Core.Expressions;
using GarteTo.Core.Expressions.Exceptions;
using Xunit;

namespace Backend.Tests.Core
{
    public class ParserTests
    {
        private class Site : IExpressionSite
        {
            /// <summary>
            /// Every lookup is recorded in order, repeats included, so a test can see which names
            /// reached the site and how they were written.
            /// </summary>
            public List<string> Asked = new List<string>();

            public CalculationValue GetObject(string name)
            {
                Asked.Add(name);
                switch (name)
                {
                    case "price": return CalculationValue.Create(2.5);
                    case "first name": return CalculationValue.Create("ann");
                    case "person": return CalculationValue.Create(new Person());
                    default: return null;
                }
            }
        }

        private class Person : IComplexValue
        {
            public object GetValue() { return "Bob"; }
            public int CompareTo(object obj) { return 0; }
            public bool EqualsTo(IComplexValue complexValue) { return complexValue == this; }

            public CalculationValue GetProperty(string name)
            {
                // Only the lower-case name matches, so the property written as Name in the text
                // must arrive lowered.
                return name == "name" ? CalculationValue.Create("Bob") : null;
            }

            public CalculationValue EvaluateMemberFunction(string name, CalculationValue[] arguments)
            {
                // Member function names are compared case-sensitively, so Greet matches as it is
                // written in the text.
                if (name != "Greet") return null;
                // Joins the first argument, Bob and the second argument, so Greet with Hi and 2
                // gives Hi Bob x2. Values are read with a null context.
                return CalculationValue.Create(arguments[0].GetValue(null) + " Bob x" + arguments[1].GetValue(null));
            }
        }

        private static object Eval(string text, Site site = null)
        {
            // A fresh Site is used when none is given, so tests that ignore lookups need not build
            // one.
            var context = new ExpressionCalculationContext { ExpressionSite = site ?? new Site() };
            return ExpressionParser.Parse(text).Evaluate(context).GetValue(context);
        }

        [Fact]
        public void ParsesAndEvaluatesFieldsMembersAndBuiltIns()
        {
            var site = new Site();
            // Trace: toupper of ann is ANN, price + 0.5 is 3 and tostring gives 3, person.Name is
            // Bob, and Greet gets Hi and 1 + 1 = 2. Person is referenced twice and asked twice.
            Assert.Equal("ANN: 3 Bob, Hi Bob x2",
                Eval("toupper([First Name]) & \": \" & (price + 0.5).tostring() & \" \" & person.Name & \", \" & Person.Greet(\"Hi\", 1 + 1)", site));
            // Names reach the site in lower case, bracketed ones with their spaces.
            Assert.Equal(new[] { "first name", "price", "person", "person" }, site.Asked);
        }

        /// <summary>
        /// Worked values: 7 mod 4 - 10 / 2 is 3 - 5 = -2, and 2 ^ 3 ^ 2 groups right as 2 ^ 9 =
        /// 512. -2 ^ 2 is -(2 ^ 2) = -4, while 10 - 4 - 3 and 8 / 4 / 2 group left. Not 1 = 2
        /// negates the comparison, but Not False And False is (Not False) And False, which is
        /// false. And binds tighter than Or, and doubled quotes inside a string stand for one
        /// quote.
        /// </summary>
        [Theory]
        // each literal and token kind
        [InlineData("\"say \"\"hi\"\"\"", "say \"hi\"")]
        [InlineData("TRUE", true)]
        [InlineData("isnull(Null)", true)]
        [InlineData("7 mod 4 - 10 / 2", -2.0)]
        [InlineData("\"a\" & \"b\" = \"ab\"", true)]
        [InlineData("1 < 2 And 2 <= 2 And 3 > 2 And 3 >= 3 And 1 <> 2", true)]
        // precedence, grouping and brackets
        [InlineData("2 * 3 ^ 2", 18.0)]
        [InlineData("2 ^ 3 ^ 2", 512.0)]
        [InlineData("-2 ^ 2", -4.0)]
        [InlineData("2 ^ -1", 0.5)]
        [InlineData("10 - 4 - 3", 3.0)]
        [InlineData("8 / 4 / 2", 1.0)]
        [InlineData("Not 1 = 2", true)]
        [InlineData("Not False And False", false)]
        [InlineData("True Or False And False", true)]
        public void EvaluatesWithPrecedence(string text, object expected)
        {
            Assert.Equal(expected, Eval(text));
        }

        /// <summary>
        /// Each row gives the text, the zero-based character index where parsing must fail, and a
        /// builder call for the expected exception. An unclosed group fails at the end of the text,
        /// index 6 for (1 + 2. f(1 2) fails at 4, the second argument, and 1 + [] fails at 5, the
        /// closing bracket.
        /// </summary>
        public static IEnumerable<object[]> Malformed = new[]
        {
            new object[] { "(1 + 2", 6, (Func<ExpressionExceptionBuilder, int, Exception>)((b, p) => b.Expected(p, ")")) },
            new object[] { "f(1 2)", 4, (Func<ExpressionExceptionBuilder, int, Exception>)((b, p) => b.Expected(p, ")")) },
            new object[] { "[abc + 1", 8, (Func<ExpressionExceptionBuilder, int, Exception>)((b, p) => b.Expected(p, "]")) },
            new object[] { "\"abc", 4, (Func<ExpressionExceptionBuilder, int, Exception>)((b, p) => b.Expected(p, "\"")) },
            new object[] { "1 + ", 4, (Func<ExpressionExceptionBuilder, int, Exception>)((b, p) => b.ObjectOrFunctionExpected(p)) },
            new object[] { "1 2", 2, (Func<ExpressionExceptionBuilder, int, Exception>)((b, p) => b.SyntaxError(p)) },
            new object[] { "a # b", 2, (Func<ExpressionExceptionBuilder, int, Exception>)((b, p) => b.InvalidSymbol(p, '#')) },
            new object[] { "a.1", 2, (Func<ExpressionExceptionBuilder, int, Exception>)((b, p) => b.PropertyOrMethodRequired(p)) },
            new object[] { "1 + []", 5, (Func<ExpressionExceptionBuilder, int, Exception>)((b, p) => b.IdentifierExpected(p)) },
        };

        [Theory]
        [MemberData(nameof(Malformed))]
        public void MalformedTextFailsAtPosition(string text, int position, Func<ExpressionExceptionBuilder, int, Exception> build)
        {
            var e = Assert.Throws<InvalidSyntaxException>(() => ExpressionParser.Parse(text));
            Assert.Equal(position, e.Position);
            // The expected message is built for the same position, so the test compares the
            // parser's wording with the builder's.
            Assert.Equal(build(new ExpressionExceptionBuilder(), position).Message, e.Message);
        }
    }
}
