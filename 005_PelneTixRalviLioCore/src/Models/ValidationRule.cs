/*
 * A rule names one or more properties, an operator and a check value. Validate reads each named
 * property of the input by reflection and checks it against the operator. On the first failing
 * property it throws a DataValidationException carrying that property's name and the rule's
 * message. Names the input type lacks are skipped, and a rule with no field names passes
 * everything.
 */
using System;
using System.Reflection;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using PelneTix.RalviLio.Core.Enums;
using PelneTix.RalviLio.Core.Exceptions;

namespace PelneTix.RalviLio.Core.Models
{
	public class ValidationRule
	{
		[JsonProperty("fieldNames")]
		public string[] FieldNames { get; set; }
		[JsonProperty("operator")]
		public ValidationOperator Operator { get; set; }
		/// <summary>
		/// This is a read-only copy of the operator's name, serialized alongside it.
		/// </summary>
		[JsonProperty("operatorName")]
		public string OperatorName => Operator.ToString();
		[JsonProperty("checkValue")]
		public string CheckValue { get; set; }
		[JsonProperty("errorMessage")]
		public string ErrorMessage { get; set; }

		public ValidationRule()
		{
		}

		public ValidationRule(string fieldName, ValidationOperator op, string checkValue, string errorMessage)
		{
			FieldNames = new[] { fieldName };
			Operator = op;
			CheckValue = checkValue;
			ErrorMessage = errorMessage;
		}

		public void Validate(object input)
		{
			// invalid rule
			if (FieldNames == null || FieldNames.Length == 0)
			{
				return;
			}

			foreach (var fieldName in FieldNames)
			{
				PropertyInfo field = input.GetType().GetProperty(fieldName);
				if (field == null)
				{
					continue;
				}

				var fieldValue = field.GetValue(input, null);
				if (!ValidateField(fieldValue, Operator, CheckValue))
				{
					throw new DataValidationException(fieldName, ErrorMessage);
				}
			}
		}

		private bool ValidateField(object fieldValue, ValidationOperator op, object checkValue)
		{
			switch (op)
			{
				case ValidationOperator.EqualTo:
					// object.Equals compares the field value with the string check value, so an
					// int 5 against "5" is unequal.
					return Equals(fieldValue, checkValue);
				case ValidationOperator.NotEqualTo:
					return !Equals(fieldValue, checkValue);
				case ValidationOperator.NotEmpty:
					// Whitespace-only text such as "  " counts as empty.
					return fieldValue != null && !string.IsNullOrWhiteSpace(fieldValue.ToString());
				case ValidationOperator.Empty:
					return fieldValue == null || string.IsNullOrWhiteSpace(fieldValue.ToString());
				case ValidationOperator.Matching:
				case ValidationOperator.NotMatching:
					// Matching ignores case and trims the pattern; a null field value is matched as
					// empty text, a null CheckValue throws here.
					var isMatching = Regex.IsMatch(fieldValue?.ToString() ?? "", checkValue.ToString().Trim(), RegexOptions.IgnoreCase);

					return op == ValidationOperator.Matching ? isMatching : !isMatching;
				default:
					// Operators not handled above always pass.
					return true;
			}
		}
	}
}
