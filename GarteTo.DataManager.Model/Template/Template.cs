using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using GarteTo.Core.Serialization;

namespace GarteTo.DataManager.Model.Template
{
	/// <summary>
	/// Structure of a database: its tables, registers, charts and icon. Stored as a blob of
	/// GZip-compressed serializer XML.
	/// </summary>
	[StoredClass("Template")]
	public class Template
	{
		private static readonly Serializer serializer = new Serializer();

		public Template()
		{
			Schemes = new TableSchemeCollection();
			Registers = new RegisterCollection();
			Charts = new ChartCollection();
		}

		[StoredProperty]
		public TableSchemeCollection Schemes { get; }

		[StoredProperty]
		public RegisterCollection Registers { get; }

		[StoredProperty]
		public ChartCollection Charts { get; }

		[StoredProperty]
		public ImageHolder ImageHolder { get; set; }

		/// <summary>
		/// The table of this name, child tables included; null when there is none.
		/// </summary>
		public TableScheme GetSchemeByName(string tableUniqueName)
		{
			return Schemes.GetIfContainsInHierarchy(tableUniqueName);
		}

		/// <summary>
		/// Every table, each followed by the child tables on its form of the given kind.
		/// </summary>
		public List<TableScheme> CollectSchemes(FormKind formKind)
		{
			var result = new List<TableScheme>();
			foreach (var scheme in Schemes)
			{
				result.Add(scheme);
				scheme.EditForms.GetDefaultForm(formKind)?.CollectChildTables(result);
			}
			return result;
		}

		/// <summary>
		/// Drops the register bindings to tables, columns and calculations the template no longer has.
		/// </summary>
		public void FixRegisters()
		{
			foreach (var register in Registers)
			{
				foreach (var binding in register.TableBindings.Where(b => GetSchemeByName(b.TableUniqueName) == null).ToList())
					register.TableBindings.Remove(binding);
				foreach (var binding in register.TableBindings)
				{
					foreach (var fieldBinding in binding.Bindings.Where(fb => !IsBound(fb.TableUniqueName ?? binding.TableUniqueName, fb.ColumnUniqueName, fb.ExpressionUniqueName)).ToList())
						binding.Bindings.Remove(fieldBinding);
				}
			}
		}

		private bool IsBound(string tableUniqueName, string columnUniqueName, string expressionUniqueName)
		{
			var scheme = GetSchemeByName(tableUniqueName);
			return scheme != null
				&& (columnUniqueName == null || scheme.Columns[columnUniqueName] != null)
				&& (expressionUniqueName == null || scheme.CalculableExpressions.Any(e => e.UniqueName == expressionUniqueName));
		}

		public byte[] SaveToBlob()
		{
			return Serialize(this);
		}

		/// <summary>
		/// Fills this template from a blob made by SaveToBlob.
		/// </summary>
		public void LoadFromBlob(byte[] data)
		{
			var loaded = (Template)Deserialize(data);
			Schemes.Clear();
			Registers.Clear();
			Charts.Clear();
			foreach (var scheme in loaded.Schemes)
				Schemes.Add(scheme);
			foreach (var register in loaded.Registers)
				Registers.Add(register);
			foreach (var chart in loaded.Charts)
				Charts.Add(chart);
			ImageHolder = loaded.ImageHolder;
		}

		/// <summary>
		/// A deep copy that shares nothing with this template.
		/// </summary>
		public Template Clone()
		{
			var clone = new Template();
			clone.LoadFromBlob(SaveToBlob());
			return clone;
		}

		internal static byte[] Serialize(object graph)
		{
			using (var stream = new MemoryStream())
			{
				using (var zip = new GZipStream(stream, CompressionMode.Compress))
				{
					lock (serializer)
						serializer.Serialize(graph, zip);
				}
				return stream.ToArray();
			}
		}

		internal static object Deserialize(byte[] data)
		{
			using (var zip = new GZipStream(new MemoryStream(data), CompressionMode.Decompress))
			{
				lock (serializer)
					return serializer.Deserialize<object>(zip);
			}
		}
	}
}
