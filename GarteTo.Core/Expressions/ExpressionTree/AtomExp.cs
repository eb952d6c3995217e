using GarteTo.Core.Expressions.TypePrediction;

namespace GarteTo.Core.Expressions.ExpressionTree
{
    /// <summary>
    /// Базовый узел дерева выражения
    /// </summary>
    public abstract class AtomExp
    {
        /// <summary>
        /// Вычислить значение
        /// </summary>
        public abstract CalculationValue Evaluate(ExpressionCalculationContext context);

        /// <summary>
        /// предсказать тип, который будет получен при вычислении
        /// </summary>
        public abstract PredictedType PredictType(PredictionContext context);
    }
}
