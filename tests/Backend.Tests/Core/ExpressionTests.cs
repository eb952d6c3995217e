/*
 * Builds expression trees directly from node classes, without the parser, and checks each tree
 * twice: Evaluate gives its value and PredictType gives the type a prediction context expects. C
 * and F turn plain CLR values and function names into constant and call nodes. Run evaluates and
 * predicts one tree and asserts that the two agree, and Fail does the same for trees that must
 * fail. Ctx is a shared context with no expression site. Only the first test refers to an object,
 * and it sets up its own site and prediction context for it.
 */
using System;
using GarteTo.Core.Expressions;
using GarteTo.Core.Expressions.Exceptions;
using GarteTo.Core.Expressions.ExpressionTree;
using GarteTo.Core.Expressions.ExpressionTree.Operators;
using GarteTo.Core.Expressions.TypePrediction;
using Xunit;
using VT = GarteTo.Core.Expressions.ValueType;

namespace Backend.Tests.Core
{
    /// <summary>
    /// Expression trees built from the node classes: evaluation, type prediction, and that both
    /// agree. Messages are the English fallbacks, so these tests share a collection with any test
    /// that swaps LocalizationManager.LocalizationProvider.
    /// </summary>
    [Collection("LocalizationManager")]
    public class ExpressionTests
    {
        /// <summary>
        /// Shared evaluation context with no expression site. Run, Fail and GetValue use it, so the
        /// trees evaluated through it hold no object references.
        /// </summary>
        private static readonly ExpressionCalculationContext Ctx = new ExpressionCalculationContext();
        /// <summary>
        /// A fixed date and time, so the expected results of the date arithmetic are exact.
        /// </summary>
        private static readonly DateTime Day = new DateTime(2024, 3, 10, 8, 0, 0);
        private static readonly TimeSpan Hour = TimeSpan.FromHours(1);

        private class Site : IExpressionSite
        {
            /// <summary>
            /// Resolves only qty, to 4, and returns null for any other name. The tree below writes
            /// Qty, so the match relies on the name arriving in lower case.
            /// </summary>
            public CalculationValue GetObject(string name)
            {
                return name == "qty" ? CalculationValue.Create(4d) : null;
            }
        }

        private class Types : PredictionContext
        {
            public override PredictedType GetObjectType(string lowCaseName, string name)
            {
                return lowCaseName == "qty" ? new ConstPredictedType(VT.Double) : base.GetObjectType(lowCaseName, name);
            }
        }

        private static AtomExp C(object value)
        {
            if (value == null) return new ConstExp(CalculationValue.CreateNull());
            if (value is string) return new ConstExp(CalculationValue.Create((string)value));
            if (value is bool) return new ConstExp(CalculationValue.Create((bool)value));
            if (value is DateTime) return new ConstExp(CalculationValue.Create((DateTime)value));
            if (value is TimeSpan) return new ConstExp(CalculationValue.Create((TimeSpan)value));
            return new ConstExp(CalculationValue.Create(Convert.ToDouble(value)));
        }

        private static AtomExp F(string name, params object[] args)
        {
            // Arguments that are already nodes are kept as they are, and the rest are wrapped by
            // C. This lets one call mix nested trees and plain values.
            return new FunctionCallExp(name, Array.ConvertAll(args, a => a as AtomExp ?? C(a)));
        }

        /// <summary>
        /// Evaluates and predicts: the predicted type must be the evaluated value's type, and an
        /// evaluation error must be predicted as an error. Returns the value, null for a null
        /// value, or typeof(CalculateException).
        /// </summary>
        private static object Run(AtomExp exp)
        {
            // Prediction runs first with an empty context, before evaluation can throw, so both
            // outcomes can be checked against it.
            var predicted = exp.PredictType(new PredictionContext());
            CalculationValue value;
            try
            {
                value = exp.Evaluate(Ctx);
            }
            catch (CalculateException)
            {
                Assert.True(predicted.ErrorDetected, "predicted " + predicted + " for a failing " + exp);
                return typeof(CalculateException);
            }
            Assert.False(predicted.ErrorDetected);
            // A successful evaluation needs an exact constant prediction. A prediction that only
            // allows several types fails IsType here.
            Assert.Equal(value.ValueType, Assert.IsType<ConstPredictedType>(predicted).ValueType);
            // A null value is returned as null rather than unwrapped, so callers assert it with
            // Assert.Null.
            return value.ValueType == VT.Null ? null : value.GetValue(Ctx);
        }

        /// <summary> Evaluation message of a failing tree, which must be predicted as an error. </summary>
        private static string Fail(AtomExp exp)
        {
            // ThrowsAny accepts ExpressionException and any subclass of it, while the prediction
            // must be exactly an ErrorPredictedType.
            var e = Assert.ThrowsAny<ExpressionException>(() => exp.Evaluate(Ctx));
            Assert.IsType<ErrorPredictedType>(exp.PredictType(new PredictionContext()));
            return e.Message;
        }

        [Fact]
        public void EvaluatesAndPredictsTreeWithOperatorsAndBuiltIn()
        {
            // "Total: " & sqrt(qty * 4 + 9)
            var tree = new ConcatOperatorExp(C("Total: "),
                F("Sqrt", new PlusOperatorExp(new MultiplyOperatorExp(new ObjectRefExp("Qty"), C(4)), C(9))));

            // Qty resolves to 4 through Site, so 4 * 4 + 9 = 25 and Sqrt gives 5. Concatenation
            // renders the double 5 as 5, giving Total: 5.
            Assert.Equal("Total: 5", tree.Evaluate(new ExpressionCalculationContext { ExpressionSite = new Site() }).GetValue(Ctx));
            Assert.Equal(VT.String, Assert.IsType<ConstPredictedType>(tree.PredictType(new Types())).ValueType);
            // Without Types, prediction does not know Qty, so the same tree predicts an error.
            Assert.True(tree.PredictType(new PredictionContext()).ErrorDetected);
        }

        [Fact]
        public void ArithmeticAcrossKinds()
        {
            // 7 / 2 gives 3.5, so division does not truncate.
            Assert.Equal(3.5, Run(new DivideOperatorExp(C(7), C(2))));
            Assert.Equal(8d, Run(new PowerOperatorExp(C(2), C(3))));
            Assert.Equal(typeof(CalculateException), Run(new PowerOperatorExp(C(2), C("a"))));
            // -7 mod 3 is -1, because the remainder takes the sign of the dividend.
            Assert.Equal(-1d, Run(new ModOperatorExp(C(-7), C(3))));
            Assert.Equal(-5d, Run(new UnaryMinusOperatorExp(C(5))));
            Assert.Equal(typeof(CalculateException), Run(new UnaryMinusOperatorExp(C("a"))));
            // null is neutral: the identity in plus, zero in minus, null in a product
            Assert.Equal(1d, Run(new PlusOperatorExp(C(1), C(null))));
            Assert.Equal(-2d, Run(new MinusOperatorExp(C(null), C(2))));
            // The product depends on which side is null. Null on the left yields null, while null
            // on the right reads as zero, so 2 * null gives 0.
            Assert.Null(Run(new MultiplyOperatorExp(C(null), C(2))));
            Assert.Equal(0d, Run(new MultiplyOperatorExp(C(2), C(null))));
            // text takes any operand of plus, on either side
            Assert.Equal("a1", Run(new PlusOperatorExp(C("a"), C(1))));
            Assert.Equal("1a", Run(new PlusOperatorExp(C(1), C("a"))));
            Assert.Equal("a", Run(new ConcatOperatorExp(C(null), C("a"))));
            Assert.Equal(typeof(CalculateException), Run(new MultiplyOperatorExp(C("a"), C(2))));
            // date and time
            Assert.Equal(Day.AddHours(1), Run(new PlusOperatorExp(C(Day), C(Hour))));
            Assert.Equal(Day.AddHours(-1), Run(new MinusOperatorExp(C(Day), C(Hour))));
            // Subtracting two dates gives a TimeSpan, here one day. Null minus Hour gives -Hour,
            // so null acts as a zero span.
            Assert.Equal(TimeSpan.FromDays(1), Run(new MinusOperatorExp(C(Day.AddDays(1)), C(Day))));
            Assert.Equal(-Hour, Run(new MinusOperatorExp(C(null), C(Hour))));
            // A date takes only a TimeSpan: adding a number or subtracting text fails, and Run
            // checks that prediction flags both cases.
            Assert.Equal(typeof(CalculateException), Run(new PlusOperatorExp(C(Day), C(1))));
            Assert.Equal(typeof(CalculateException), Run(new MinusOperatorExp(C(Day), C("x"))));
            // logic
            Assert.Equal(false, Run(new AndOperatorExp(C(true), C(null))));
            Assert.Equal(true, Run(new OrOperatorExp(C(null), C(true))));
            Assert.Equal(typeof(CalculateException), Run(new OrOperatorExp(C(null), C(null))));
            Assert.Equal(typeof(CalculateException), Run(new PlusOperatorExp(C(true), C(1))));
        }

        [Fact]
        public void ComparisonAcrossKindsWithNullAsZero()
        {
            Assert.Equal(true, Run(new LessOperatorExp(C("a"), C("b"))));
            Assert.Equal(true, Run(new GreaterEqualsOperatorExp(C(Hour), C(Hour))));
            Assert.Equal(true, Run(new LessOperatorExp(C(Day), C(Day.AddDays(1)))));
            // Booleans have no order, so comparing them fails.
            Assert.Equal(typeof(CalculateException), Run(new GreaterOperatorExp(C(true), C(false))));
            // A number and a text with the same spelling compare as unequal rather than failing.
            Assert.Equal(false, Run(new EqualsOperatorExp(C(1), C("1"))));
            Assert.Equal(true, Run(new NotEqualsOperatorExp(C(5), C(null))));
            // null on the left answers as the mirrored comparison on the right does
            Assert.Equal(true, Run(new GreaterOperatorExp(C(5), C(null))));
            Assert.Equal(true, Run(new LessOperatorExp(C(null), C(5))));
            Assert.Equal(false, Run(new GreaterOperatorExp(C(null), C(5))));
            Assert.Equal(true, Run(new LessEqualsOperatorExp(C(null), C(5))));
            Assert.Equal(false, Run(new GreaterEqualsOperatorExp(C(null), C(5))));
            // Null compares as the zero of the other operand's kind, so null > -1 hour is true. A
            // date has no zero, so null < Day fails.
            Assert.Equal(true, Run(new GreaterOperatorExp(C(null), C(-Hour))));
            Assert.Equal(typeof(CalculateException), Run(new LessOperatorExp(C(null), C(Day))));
        }

        [Fact]
        public void BuiltInErrorsAreThrownAndPredictedAlike()
        {
            Fail(F("sin"));
            // The condition of if is text, which fails.
            Fail(F("if", "x", 1, 2));
            Assert.Equal("Function 'nosuch' not found", Fail(F("nosuch", 1)));
            Assert.Equal("Function 'round' one or two parameters required", Fail(F("round", 1, 2, 3)));

            // every condition of switch is checked, not only the first; prediction answers an
            // error instead of throwing
            Fail(F("switch", "x", 1, 2));
            // Here the first condition is true and the second is the text x, and the call must
            // still fail.
            Fail(F("switch", true, 1, "x", 2, 3));
        }

        [Fact]
        public void BuiltInsReadNullAsEmpty()
        {
            // The cast makes params build a one-element array holding null. A bare null would be
            // passed as the array itself.
            Assert.Equal(0d, Run(F("gettotalhours", (object)null)));
            // The null argument is read as empty text, so formatting leaves only the brackets.
            Assert.Equal("[]", Run(F("buildstring", "[{0}]", null)));
        }

        [Fact]
        public void IfAndSwitchPredictAllBranches()
        {
            var numberOrNull = F("if", true, 1, null).PredictType(new PredictionContext());
            // A null branch does not stop the prediction from allowing double.
            Assert.True(numberOrNull.CanBeCastedTo<double>());
            // if(true, 1, null) + 1 evaluates to 2.
            Assert.Equal(2d, Run(new PlusOperatorExp(F("if", true, 1, null), C(1))));

            var mixed = F("if", false, 1, "a");
            // Branches of number and text give a prediction that casts to neither type.
            Assert.False(mixed.PredictType(new PredictionContext()).CanBeCastedTo<double>());
            Assert.False(mixed.PredictType(new PredictionContext()).CanBeCastedTo<string>());
            // Plus takes text with any operand, and with a false condition the if picks a, so the
            // result is ax.
            Assert.Equal("ax", Run(new PlusOperatorExp(mixed, C("x"))));
            // Multiply has no text form, so an operand that may be text makes the prediction an
            // error.
            Assert.True(new MultiplyOperatorExp(mixed, C(2)).PredictType(new PredictionContext()).ErrorDetected);

            // the default of switch is one of its results too
            var sw = F("switch", false, 1, "x");
            // No condition is true, so switch returns its default, x.
            Assert.Equal("x", sw.Evaluate(Ctx).GetValue(Ctx));
            Assert.False(sw.PredictType(new PredictionContext()).CanBeCastedTo<double>());
        }
    }
}
