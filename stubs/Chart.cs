// Stand-in for System.Windows.Forms.DataVisualization.Charting.Chart: under Mono, ChartAreas.Add
// and Series.Add throw NotImplementedException. Built only when not on Windows (see
// src/STCFG.csproj). Only what Form2 and Form1.disp_diag_data use: one chart area with axis titles,
// column series whose points are drawn as bars, the first series' name above them.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
	public class Chart : Control, ISupportInitialize
	{
		public Chart()
		{
			ChartAreas = new Collection<ChartArea>();
			Series = new SeriesCollection(this);
			BackColor = Color.White;
			DoubleBuffered = true;
		}

		public Collection<ChartArea> ChartAreas { get; private set; }

		public SeriesCollection Series { get; private set; }

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		/// <summary>
		/// Unlike the library's chart, which draws every series in every chart area, this stub
		/// draws only the first series of the first area as bars in a fixed layout. The X labels
		/// read 0, 10, 20 and so on by point index, whatever the points hold.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (ChartAreas.Count == 0 || Series.Count == 0)
			{
				return;
			}
			Graphics g = e.Graphics;
			ChartArea area = ChartAreas[0];
			Collection<double> points = Series[0].Points;
			int line = Font.Height;
			Rectangle plot = new Rectangle(line * 3 + 4, line + 8, Width - line * 3 - 12, Height - line * 4 - 12);
			if (plot.Width <= 0 || plot.Height <= 0)
			{
				return;
			}
			double max = Math.Max(1.0, points.DefaultIfEmpty(0).Max());
			using (StringFormat centre = new StringFormat { Alignment = StringAlignment.Center })
			{
				g.DrawString(Series[0].Name, Font, Brushes.Black, Width / 2, 2, centre);
				g.DrawString(area.AxisX.Title, Font, Brushes.Black, plot.Left + plot.Width / 2, Height - line - 2, centre);
				g.DrawString(max.ToString("0.#"), Font, Brushes.Black, 2, plot.Top - line / 2);
				g.DrawString("0", Font, Brushes.Black, 2, plot.Bottom - line / 2);
				g.TranslateTransform(2, plot.Top + plot.Height / 2);
				g.RotateTransform(-90);
				g.DrawString(area.AxisY.Title, Font, Brushes.Black, 0, 0, centre);
				g.ResetTransform();
				float slot = (float)plot.Width / Math.Max(1, points.Count);
				for (int i = 0; i < points.Count; i++)
				{
					float height = (float)(Math.Max(0, points[i]) / max * plot.Height);
					g.FillRectangle(Brushes.SteelBlue, plot.Left + slot * i + slot / 6, plot.Bottom - height, slot * 2 / 3, height);
					g.DrawString((i * 10).ToString(), Font, Brushes.Black, plot.Left + slot * i, plot.Bottom + 2, centre);
				}
				g.DrawString((points.Count * 10).ToString(), Font, Brushes.Black, plot.Right, plot.Bottom + 2, centre);
			}
			g.DrawLine(Pens.Black, plot.Left, plot.Top, plot.Left, plot.Bottom);
			g.DrawLine(Pens.Black, plot.Left, plot.Bottom, plot.Right, plot.Bottom);
		}
	}

	public class ChartArea
	{
		public ChartArea()
		{
			AxisX = new Axis();
			AxisY = new Axis();
		}

		public Axis AxisX { get; private set; }

		public Axis AxisY { get; private set; }
	}

	public class Axis
	{
		public string Title { get; set; }
	}

	public class Series
	{
		public Series()
		{
			Points = new DataPointCollection();
		}

		public string Name { get; set; }

		public DataPointCollection Points { get; private set; }
	}

	public class SeriesCollection : Collection<Series>
	{
		private Chart chart;

		internal SeriesCollection(Chart chart)
		{
			this.chart = chart;
		}

		protected override void InsertItem(int index, Series item)
		{
			item.Points.Chart = chart;
			base.InsertItem(index, item);
		}
	}

	public class DataPointCollection : Collection<double>
	{
		internal Chart Chart;

		public void AddY(double y)
		{
			Add(y);
			if (Chart != null)
			{
				Chart.Invalidate();
			}
		}
	}
}
