using System;
using System.Collections.Generic;
using System.Linq;
using GarteTo.DataManager.Model.Template;
using GarteTo.DataManager.Model.Template.FormControls;

namespace GarteTo.DataManager.TreeDataCore
{
	/// <summary>
	/// Lays an edit form out as a card, from top to bottom: bands of grid rows that say in which
	/// cell each control starts and which cells its span covers, and a band of its own for each
	/// child table. A control band ends at the first row boundary that no control crosses.
	/// </summary>
	public class AdvancedTableTracer
	{
		/// <summary>
		/// Chooses the controls the card shows.
		/// </summary>
		public Func<FormControlsCollection, IEnumerable<FormControl>> Filter { get; set; }

		public CardArea[] TraceCard(EditForm form)
		{
			int width = form.GetFormSize().Width;
			var areas = new List<CardArea>();
			var band = new List<FormControl>();
			foreach (var control in Filter(form.Controls).OrderBy(control => control.Top).ThenBy(control => control.Left))
			{
				var childTable = control as ChildTableFormControl;
				if (band.Count > 0 && (childTable != null || control.Top >= band.Max(c => c.Top + c.Height)))
				{
					areas.Add(TraceControlArea(band, width));
					band.Clear();
				}
				if (childTable != null)
					areas.Add(new CardArea { AreaType = CardAreaType.ChildTableArea, ChildTalbleControl = childTable });
				else
					band.Add(control);
			}
			if (band.Count > 0)
				areas.Add(TraceControlArea(band, width));
			return areas.ToArray();
		}

		private static CardArea TraceControlArea(List<FormControl> band, int width)
		{
			int top = band[0].Top;
			var rows = new CardCellDescriptor[band.Max(control => control.Top + control.Height) - top][];
			for (int i = 0; i < rows.Length; i++)
			{
				rows[i] = new CardCellDescriptor[width];
				for (int j = 0; j < width; j++)
					rows[i][j] = new CardCellDescriptor { CellKind = CellKind.Free };
			}
			foreach (var control in band)
				for (int i = 0; i < control.Height; i++)
					for (int j = 0; j < control.Width; j++)
						rows[control.Top - top + i][control.Left + j] = i == 0 && j == 0
							? new CardCellDescriptor { CellKind = CellKind.Exist, FormControl = control }
							: new CardCellDescriptor { CellKind = CellKind.Empty };
			return new CardArea { AreaType = CardAreaType.ControlArea, Elements = rows };
		}
	}
}
