/*
 * Collects settings for building perpendicular lines and passes them to CurveUtils.SurfPerpLines.
 * Curves and surfaces come from the static picked sets gocrv and gosrf, or from a name filter over
 * the active document when a set is null. The static vector and angle fields keep their values
 * between dialog instances. The pick buttons write to those fields, and OK overwrites them from
 * the text boxes. The angle boxes show degrees, and OK stores radians.
 */
using System;
using System.Windows.Forms;
using Rhino;
using Rhino.DocObjects;
using Rhino.DocObjects.Tables;
using Rhino.Geometry;
using Rhino.Collections;
using Rhino.Commands;
using Rhino.Input;
using Rhino.Input.Custom;
using Rhino.UI;
using System.Linq;

namespace valvilin
{
	/// <summary>
	/// Класс для создания перпендикулярных линий
	/// </summary>
	public partial class PerpLinesForm : Form
	{
		private GroupBox groupBox3;
		private Label label7;
		private TextBox SurfacesByName;
		private Label label6;
		private TextBox CurvesByName;
		private GroupBox groupBox1;
		private TextBox Distance;
		private Label label2;
		private GroupBox groupBox2;
		private Button button1;
		private Label label1;
		private Label label4;
		private Label label3;
		private TextBox MinAngle;
		private Button PickMinAnglebutton;
		private TextBox MaxAngle;
		private Button PickMaxAngleButton;
		private TextBox Length;
		private Label label5;
		private TextBox AngleVector;
		private Button Cancel;
		private Button OKButton;
		private CheckBox Flip;
		private CheckBox UniFy;
		private CheckBox Segments;
		public PerpLinesForm()
		{
			this.InitializeComponent();
			DarkModeHelper.ApplyRhinoTheme(this);
		}
		/// <summary>
		/// выбранные объекты, для которых выстраиваются перпендикуляры
		/// </summary>
		public static Rhino.Input.Custom.GetObject gocrv;
		public static Rhino.Input.Custom.GetObject gosrf;
		/// <summary>
		/// These statics are shared by every form instance, so a picked vector or angle is kept
		/// until the next pick or the next OK.
		/// </summary>
		public static Vector3d anglevector = new Vector3d(0.0, 0.0, 1.0);
		public static double minangle = 0.0;
		public static double maxangle = 180.0;
		/// <summary>
		/// при запуске диаолога объекта выставляются стандартные значения
		/// </summary>
		/// <param name="sender">отправитель триггера</param>
		public void SetDefault(object sender)
		{
			// Only the designer's initial "0" is replaced, so a value already typed in stays.
			// Distance defaults to half of Mc.Cutter.d; for example, d = 6 gives 3.
			if (this.Distance.Text == "0") this.Distance.Text = Util.DoubleToStr(0.5 * Mc.Cutter.d);
			if (this.Length.Text == "0") this.Length.Text = Util.DoubleToStr(Mc.Cutter.l);
			// "nothing" stays when no set was picked; otherwise the name of the first picked
			// object is shown.
			this.CurvesByName.Text = "nothing";
			this.SurfacesByName.Text = "nothing";
			if (gocrv != null) this.CurvesByName.Text = gocrv.Object(0).Object().Name;
			if (gosrf != null) this.SurfacesByName.Text = gosrf.Object(0).Object().Name;
		}
		/// <summary>
		/// вывести диалоговое окно
		/// </summary>
		private void PerpLinesForm_Shown(object sender, EventArgs e)
		{
			this.SetDefault(sender);
		}
		/// <summary>
		/// обработчик нажатия кнопки выбора вектора построения перпендикулярных линий
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			// The form is hidden while the user picks in the viewport and shown again once the
			// pick returns.
			Visible = false;
			McDriveSurface.PickVector(ref anglevector, mcprompt.Pick_Line);
			AngleVector.Text = anglevector.ToString();
			Visible = true;
		}
		/// <summary>
		/// обработчик нажатия кнопки выбора минимального угла между перпендикулярной линией и вектором
		/// </summary>
		private void PickMinAnglebutton_Click(object sender, EventArgs e)
		{
			Visible = false;
			McDriveSurface.PickAngle(ref minangle, mcprompt.Pick_Line_for_Min_Angle_limit);
			// The picked angle is converted from radians to degrees for display; for example, PI/4
			// becomes 45.
			double angle = 180.0 / Math.PI * minangle;
			MinAngle.Text = Util.DoubleToStr(angle);
			Visible = true;
		}
		/// <summary>
		/// обработчик нажатия кнопки максимального угла между перпендикулярной линией и вектором
		/// </summary>
		private void PickMaxAngleButton_Click(object sender, EventArgs e)
		{
			Visible = false;
			McDriveSurface.PickAngle(ref maxangle, mcprompt.Pick_Line_for_Max_Angle_limit);
			double angle = 180.0 / Math.PI * maxangle;
			MaxAngle.Text = Util.DoubleToStr(angle);
			Visible = true;
		}
		/// <summary>
		/// обработчик нажатия на кнопку ОК
		/// </summary>
		public void OKButton_Click(object sender, EventArgs e)
		{
			// Text is read as degrees and stored as radians; for example, 90 becomes PI/2.
			maxangle = Util.DVal(MaxAngle.Text);
			minangle = Util.DVal(MinAngle.Text);
			maxangle = (Math.PI / 180.0) * maxangle;
			minangle = (Math.PI / 180.0) * minangle;
			anglevector = Util.StrToVector3d(AngleVector.Text);
			ObjRef[] refs;
			// Without a picked set, curves are chosen by the name typed in CurvesByName. The
			// object list is queried again for each index with the same settings.
			if (gocrv == null)
			{
				var settings = new ObjectEnumeratorSettings();
				settings.NameFilter = CurvesByName.Text;
				var objectTable = RhinoDoc.ActiveDoc.Objects;
				int count = objectTable.GetObjectList(settings).Count();
				refs = new ObjRef[count];
				for (int i = 0; i < count; i++)
				{
					refs[i] = new ObjRef(objectTable.GetObjectList(settings).ElementAt(i));
				}
			}
			else refs = gocrv.Objects();
			ObjRef[] srfrefs;
			if (gosrf == null)
			{
				var settings = new ObjectEnumeratorSettings
				{
					NameFilter = SurfacesByName.Text
				};
				var objectTable = RhinoDoc.ActiveDoc.Objects;
				int count = objectTable.GetObjectList(settings).Count();
				srfrefs = new ObjRef[count];
				for (int i = 0; i < count; i++)
				{
					srfrefs[i] = new ObjRef(objectTable.GetObjectList(settings).ElementAt(i));
				}
			}
			else srfrefs = gosrf.Objects();
			double distance = Util.DVal(Distance.Text);
			double length = Util.DVal(Length.Text);
			// Lines are built only when both values are positive; in every case the dialog then
			// closes.
			if (distance > 0.0 & length > 0.0)
			{
				CurveUtils.SurfPerpLines(refs, srfrefs, distance, length, UniFy.Checked, Flip.Checked, Segments.Checked);
			}
			Close();
		}
		/// <summary>
		/// обработчик нажатия кнопки отмены
		/// </summary>
		private void CancelButton_Click(object sender, EventArgs e)
		{
			Close();
		}
		/// <summary>
		/// обработчик изменения значений с листинга по сегментам
		/// </summary>
		private void Segments_CheckedChanged(object sender, EventArgs e)
		{
			// With Segments checked, the spacing box is locked, but OK still reads it and requires
			// it to be positive.
			if (Segments.Checked)
			{
				Distance.Enabled = false;
			}
			else
			{
				Distance.Enabled = true;
			}
		}
		/// <summary>
		/// Distance, Length, MinAngle and MaxAngle all route key presses here.
		/// </summary>
		private void NumericalKeyCheck(object sender, KeyPressEventArgs e)
		{
			McDialogs.NumericalChecker(sender, ref e);
		}
		private void PerpLinesForm_Load(object sender, EventArgs e)
		{
			// In WinForms, Load runs before Shown, so localized texts are set before SetDefault
			// fills in the values.
			jaltaVel.LocalizeClass.ReadControlTextFromFile(this);
		}
	}
}
