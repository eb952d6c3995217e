/*
 * Predicted type for a result that may be any of several types. A cast is possible only if every
 * option allows it, and the calculation type is chosen from that shared castability.
 */
using System;
using System.Linq;

namespace GarteTo.Core.Expressions.TypePrediction
{
    public class MultipleOptionsPredictedType : PredictedType
    {
        private PredictedType[] _types;

        public MultipleOptionsPredictedType(PredictedType[] types)
        {
            _types = types;
        }

        public PredictedType[] PredictedTypes
        {
            get { return _types; }
        }

        protected override ValueType CalculationType
        {
            get 
            {
                // Checks run in a fixed order: Bool, Date, Time, Double, String. The first type
                // that all options can cast to wins; for example, options that all cast to both
                // Double and String give Double.
                if( CanBeCastedTo<Boolean>() )
                {
                    return ValueType.Bool;
                }
                else
                if( CanBeCastedTo<DateTime>() )
                {
                    return ValueType.Date;
                }
                else
                if( CanBeCastedTo<TimeSpan>() )
                {
                    return ValueType.Time;
                }
                else
                if( CanBeCastedTo<Double>() )
                {
                    return ValueType.Double;
                }
                else
                if( CanBeCastedTo<String>() )
                {
                    return ValueType.String;
                }
                else
                {  
                    return ValueType.Error;
                }
            }
        }

        public override bool CanBeCastedTo<T>()
        {
            // With an empty array, All returns true, so every cast check passes and the
            // calculation type becomes Bool.
            return _types.All<PredictedType>(x => x.CanBeCastedTo<T>());
        }
    }
}
