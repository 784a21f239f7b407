/*
 * Draws and hit-tests a circular button of diameter R with optional text and a glyph: plus, minus,
 * cross, dot, up or down arrow. MaJXXYY2 turns X and Y into drawing coordinates during Draw.
 * Negative values count from the right or bottom edge, and centered values are offsets from the
 * middle. DoMouseMove uses those stored coordinates to set hover, DoMouseDown sets pressed, and
 * DoMouseUp raises ACTIONROUNDBUTTONCLICK when the pointer is released while still over the
 * button.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

internal class TRGUIRoundButton2 : TRGUI
{
	/// <summary>
	/// Example: X=−50 on an 800-wide surface gives XX=750. With centerscreenX, X=−20 gives 380. A
	/// centered axis skips the edge rule.
	/// </summary>
	private void MaJXXYY2(Graphics g)
	{
		this.XX = this.X;
		this.YY = this.Y;
		if (this.X < 0 && !this.centerscreenX)
		{
			this.XX = (int)(this.XX + g.VisibleClipBounds.Size.Width);
		}
		if (this.YY < 0 && !this.centerscreenY)
		{
			this.YY = (int)(this.YY + g.VisibleClipBounds.Size.Height);
		}
		if (this.centerscreenX)
		{
			this.XX = (int)(this.XX + g.VisibleClipBounds.Size.Width * 0.5);
		}
		if (this.centerscreenY)
		{
			this.YY = (int)(this.YY + g.VisibleClipBounds.Size.Height * 0.5);
		}
	}

	public TRGUIRoundButton2()
	{
		this.Txt = new TRGUIText();
		this.SetVisible(true);
		this.Txt.SetEditNum(false);
		this.Txt.centertext = true;
		this.DoACTIONROUNDBUTTONCLICK = true;
		this.SpecialLength = 0;
	}

	public override int Draw(Graphics g)
	{
		if (!this.visible)
		{
			return -1;
		}
		// Hover doubles the fill opacity, from 50 to 100.
		int alpha = 50;
		if (this.MouseIsOn)
		{
			alpha = 100;
		}
		this.MaJXXYY2(g);
		Color color = Color.FromArgb(alpha, 235, 235, 235);
		// The outer ring extends 2 pixels beyond the fill on every side.
		using (SolidBrush ring = new SolidBrush(color)) g.FillEllipse(ring, this.XX - 2, this.YY - 2, this.R + 4, this.R + 4);
		Color color2 = Color.FromArgb(alpha, 30, 30, 30);
		using (SolidBrush fill = new SolidBrush(color2)) g.FillEllipse(fill, this.XX, this.YY, this.R, this.R);
		if (!this.enabled)
		{
			this.Txt.SetAlpha(150);
		}
		else
		{
			this.Txt.SetAlpha(255);
		}
		// Text inside the circle is limited to R−2 pixels. The name-beside modes use
		// SpecialLength, or 200 when it is unset.
		if (!(this.SpecialDraw == "NameOnRight") && !(this.SpecialDraw == "NameOnLeft") && !(this.SpecialDraw == "NameOnCenter"))
		{
			this.Txt.Setlengthmax(this.R - 2);
			this.Txt.Draw(g);
		}
		else
		{
			if (this.SpecialLength > 0)
			{
				this.Txt.Setlengthmax(this.SpecialLength);
			}
			else
			{
				this.Txt.Setlengthmax(200);
			}
			this.Txt.Draw(g);
		}
		if (this.SpecialDraw == "Plus" || this.SpecialDraw == "Moins")
		{
			int y = this.YY + this.R / 2;
			Module1.DrawLineWithShadow(g, this.XX + 3, y, this.XX + this.R - 2, y, 2);
		}
		if (this.SpecialDraw == "Plus")
		{
			int x = this.XX + this.R / 2;
			Module1.DrawLineWithShadow(g, x, this.YY + 3, x, this.YY + this.R - 2, 2);
		}
		if (this.SpecialDraw == "Croix")
		{
			double outer = this.R * 0.85;
			double inner = this.R * 0.15;
			Module1.DrawLineWithShadow(g, (float)(inner + this.XX), (float)(inner + this.YY), (float)(this.XX + outer), (float)(this.YY + outer), 2);
			Module1.DrawLineWithShadow(g, (float)(this.XX + outer), (float)(inner + this.YY), (float)(inner + this.XX), (float)(this.YY + outer), 2);
		}
		if (this.SpecialDraw == "Rond")
		{
			Color color3 = Color.FromArgb(alpha, 235, 235, 235);
			int diameter = this.R / 2;
			int offset = this.R / 4;
			using (SolidBrush rond = new SolidBrush(color3)) g.FillEllipse(rond, this.XX + offset, this.YY + offset, diameter, diameter);
		}
		if (this.SpecialDraw == "Haut")
		{
			int half = this.R / 2;
			Module1.DrawLineWithShadow(g, this.XX + 3, half + this.YY + 8, half + this.XX, half + this.YY - 9, 2);
			Module1.DrawLineWithShadow(g, half + this.XX, half + this.YY - 9, this.XX + this.R - 3, half + this.YY + 8, 2);
		}
		if (this.SpecialDraw == "Bas")
		{
			int half = this.R / 2;
			Module1.DrawLineWithShadow(g, this.XX + 3, half + this.YY - 8, half + this.XX, half + this.YY + 9, 2);
			Module1.DrawLineWithShadow(g, half + this.XX, half + this.YY + 9, this.XX + this.R - 3, half + this.YY - 8, 2);
		}
		// A disabled button gets a cross over the face and dimmed text.
		if (!this.enabled)
		{
			int inner = (int)(this.R * 0.15);
			int outer = (int)(this.R * 0.85);
			Module1.DrawLineWithShadow(g, this.XX + inner, this.YY + inner, this.XX + outer, this.YY + outer, 2);
			Module1.DrawLineWithShadow(g, this.XX + outer, this.YY + inner, this.XX + inner, this.YY + outer, 2);
		}
		return 0;
	}

	public void SetStr(string _str, int _R)
	{
		this.Txt.SetStr(_str);
		this.R = _R;
	}

	public void SetStr(string _str)
	{
		this.Txt.SetStr(_str);
	}

	public void SetFt(Font _ft)
	{
		this.Txt.SetFt(_ft);
	}

	public void Setlengthmax(int val)
	{
		this.Txt.Setlengthmax(val);
	}

	public void SetSpecialDraw(string val)
	{
		this.SpecialDraw = val;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public override bool DoMouseMove(int MX, int MY)
	{
		if (!this.visible)
		{
			return false;
		}
		// Hit test against the inscribed circle, using integer math. For example, with R=40 the
		// pointer counts as over the button within 20 pixels of the center (dx²+dy² ≤ 400). XX and
		// YY come from the last Draw, so hover is correct only after a Draw.
		int half = this.R / 2;
		int dx = MX - (this.XX + half);
		int dy = MY - (this.YY + half);
		if (dx * dx + dy * dy <= this.R * this.R / 4)
		{
			this.MouseIsOn = true;
		}
		else
		{
			this.MouseIsOn = false;
		}
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public override bool DoMouseDown([MarshalAs(UnmanagedType.U1)] bool isrightbutton)
	{
		if (!this.visible || !this.enabled)
		{
			return false;
		}
		// A press registers only when it starts over the button.
		if (this.MouseIsOn)
		{
			this.MouseIsPress = true;
		}
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public override bool DoMouseUp()
	{
		if (!this.visible)
		{
			return false;
		}
		if (!this.enabled)
		{
			this.MouseIsPress = false;
			return false;
		}
		try
		{
			// A click requires the press to have started and ended over the button.
			if (this.MouseIsPress && this.MouseIsOn && this.DoACTIONROUNDBUTTONCLICK)
			{
				ActionRoundButtonClick actionroundbuttonclick = this.ACTIONROUNDBUTTONCLICK;
				if (actionroundbuttonclick != null)
				{
					actionroundbuttonclick(0);
				}
			}
		}
		catch (NullReferenceException)
		{
		}
		// Press state is cleared on every release of a shown button, disabled or not.
		this.MouseIsPress = false;
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public override bool GetIsMouseOn()
	{
		if (!this.visible)
		{
			return false;
		}
		return this.MouseIsOn;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public bool GetIsMouseIsPress()
	{
		if (!this.visible)
		{
			return false;
		}
		return this.MouseIsPress;
	}

	public string GetStr()
	{
		return this.Txt.GetStr();
	}

	public void SetcenterscreenX([MarshalAs(UnmanagedType.U1)] bool val)
	{
		this.centerscreenX = val;
		this.SetX(this.X);
	}

	public void SetcenterscreenY([MarshalAs(UnmanagedType.U1)] bool val)
	{
		this.centerscreenY = val;
		this.SetY(this.Y);
	}

	public override void SetX(int _X)
	{
		this.X = _X;
		// By default the text is centered on the circle, so R must already be set through SetStr
		// before calling SetX.
		this.Txt.X = this.R / 2 + _X;
		this.Txt.centerscreenX = this.centerscreenX;
		if (this.SpecialDraw == "NameOnRight")
		{
			this.Txt.centertext = false;
			this.Txt.X = _X;
		}
		if (this.SpecialDraw == "NameOnLeft")
		{
			// The measured width is capped by SpecialLength, or by 300 when it is unset. The text
			// is then placed so that it ends at X+R. For example, X=100, R=40 and width 80 give
			// Txt.X=60.
			int width = TextRenderer.MeasureText(this.Txt.GetStr(), this.Txt.GetFt()).Width;
			if (this.SpecialLength > 0)
			{
				if (width > this.SpecialLength)
				{
					width = this.SpecialLength;
				}
			}
			else
			{
				width = ((width <= 300) ? width : 300);
			}
			this.Txt.X = this.R + (_X - width);
			this.Txt.centertext = false;
		}
	}

	public override void SetY(int _Y)
	{
		this.Y = _Y;
		int height = TextRenderer.MeasureText(this.Txt.GetStr(), this.Txt.GetFt()).Height;
		// Centers the text vertically on the circle, for example R=40 and text height 14 give
		// Txt.Y=Y+13.
		this.Txt.Y = this.R / 2 - height / 2 + _Y;
		this.Txt.centerscreenY = this.centerscreenY;
	}

	public override void SetStringValue(string _StringValue)
	{
	}

	public override string GetStringValue()
	{
		return "";
	}

	public void SetSpecialLengt(int val)
	{
		this.SpecialLength = val;
	}

	public int GetSpecialLengt()
	{
		return this.SpecialLength;
	}

	public int tBord;

	public int Id;

	public bool centerscreenX;

	public bool centerscreenY;

	public ActionRoundButtonClick ACTIONROUNDBUTTONCLICK;

	/// <summary>
	/// When false, a release never raises the click callback, and only the press and hover state
	/// are tracked.
	/// </summary>
	public bool DoACTIONROUNDBUTTONCLICK;

	/// <summary>
	/// Drawing coordinates resolved from X and Y in Draw. DoMouseMove also uses them.
	/// </summary>
	private int XX;

	private int YY;

	private readonly TRGUIText Txt;

	private int lengthmax;

	private int R;

	private int Rmin;

	private int Rmax;

	private bool MouseIsOn;

	private bool MouseIsPress;

	/// <summary>
	/// Selects the glyph drawn in Draw, or with the NameOn modes, where the text goes.
	/// </summary>
	private string SpecialDraw;

	/// <summary>
	/// Width limit for name-beside text. Zero or less means the default limits apply.
	/// </summary>
	private int SpecialLength;
}
