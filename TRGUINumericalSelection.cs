/*
 * Implements a numeric spin control: a caption, an editable value label, and plus and minus round
 * buttons. Each mouse, key or value call updates Value, and MajAff then clamps or wraps it into
 * range, formats it into the label and raises ACTIONVALCHANGED. Holding a button, or hovering it
 * in TOUCHMODE, starts a 50 ms Windows Forms timer whose handler steps Value by a growing amount.
 * Releasing ends the repeat and applies one last single step. DirIncrTimer, CountTimer and
 * optionAff are the state shared by the mouse handlers and the timer.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

internal class TRGUINumericalSelection : TRGUI
{
	/// <summary>
	/// Runs every 50 ms while a button is held. The first 5 ticks only count, so the hold has a 250
	/// ms delay before it steps. The per-tick step then adds up by threshold: 1×Incr for ticks
	/// 6–25, 11×Incr for 26–45, 31×Incr for 46–65, 66×Incr for 66–85 and 116×Incr after that. With
	/// IncrIsLinear, CountTimer is capped at 10, so the step stays at 1×Incr.
	/// </summary>
	private void OnTimeCounter(object sender, EventArgs e)
	{
		this.CountTimer = this.CountTimer + 1;
		if (this.IncrIsLinear && this.CountTimer > 10)
		{
			this.CountTimer = 10;
		}
		int ticks = this.CountTimer;
		if (ticks > 5)
		{
			if (this.DirIncrTimer == 1)
			{
				this.Value += this.Incr;
			}
			else
			{
				this.Value -= this.Incr;
			}
		}
		if (ticks > 25)
		{
			if (this.DirIncrTimer == 1)
			{
				this.Value += this.Incr * 10.0;
			}
			else
			{
				this.Value -= this.Incr * 10.0;
			}
		}
		if (ticks > 45)
		{
			if (this.DirIncrTimer == 1)
			{
				this.Value += this.Incr * 20.0;
			}
			else
			{
				this.Value -= this.Incr * 20.0;
			}
		}
		if (ticks > 65)
		{
			if (this.DirIncrTimer == 1)
			{
				this.Value += this.Incr * 35.0;
			}
			else
			{
				this.Value -= this.Incr * 35.0;
			}
		}
		if (ticks > 85)
		{
			if (this.DirIncrTimer == 1)
			{
				this.Value += this.Incr * 50.0;
			}
			else
			{
				this.Value -= this.Incr * 50.0;
			}
		}
		// optionAff 1 marks updates that come from auto-repeat, and MajAff passes it on to the
		// value-changed callback.
		if (ticks > 5)
		{
			this.optionAff = 1;
			// If MajAff is already running, the display is not refreshed, but Value has still
			// changed and the next refresh shows it.
			if (!this.MaJAffIsInProgress)
			{
				this.MajAff();
			}
			if (this.TimerActionEnabled)
			{
				try
				{
					this.TimerAction();
				}
				catch (Exception)
				{
				}
			}
		}
		// In touch mode the repeat lasts as long as a button is hovered. Otherwise it lasts only
		// while one is pressed. Either way, the timer's state goes back to idle when the repeat
		// ends.
		if (this.TOUCHMODE)
		{
			if (!this.BtP.GetIsMouseOn() && !this.BtM.GetIsMouseOn())
			{
				this.CountTimer = 0;
				this.DirIncrTimer = 0;
				this.optionAff = 0;
				this.TimeCounter.Enabled = false;
			}
			return;
		}
		if (!this.BtP.GetIsMouseIsPress() && !this.BtM.GetIsMouseIsPress())
		{
			this.optionAff = 0;
			this.TimeCounter.Enabled = false;
			this.CountTimer = 0;
			this.DirIncrTimer = 0;
		}
	}

	private void DoTimer([MarshalAs(UnmanagedType.U1)] bool doti)
	{
		this.optionAff = 0;
		this.TimeCounter.Enabled = doti;
	}

	/// <summary>
	/// Non-periodic values are clamped. Periodic values wrap by the span, for example with range
	/// 0..360, 370 becomes 10 and −10 becomes 350. Wrapping needs ValueMax above ValueMin. The
	/// result is written back to Value before it is formatted.
	/// </summary>
	private void MajAff()
	{
		try
		{
			this.MaJAffIsInProgress = true;
			double value = this.Value;
			if (!this.Periodic)
			{
				if (value < this.ValueMin)
				{
					value = this.ValueMin;
				}
				if (value > this.ValueMax)
				{
					value = this.ValueMax;
				}
			}
			else
			{
				double span = this.ValueMax - this.ValueMin;
				while (value < this.ValueMin)
				{
					value = span + value;
				}
				while (value > this.ValueMax)
				{
					value -= span;
				}
			}
			this.Value = value;
			// With no decimals, the cast truncates toward zero: 3.7 shows "3" and −3.7 shows "−3".
			if (this.nbdec == 0)
			{
				this.Lab.SetStr(((int)value).ToString());
			}
			else
			{
				this.Lab.SetStr(value.ToString(this.decformat));
			}
			if (this.ForceMaJAff && this.DoACTIONVALCHANGED)
			{
				this.Lab.MaJAff();
			}
			if (this.DoACTIONVALCHANGED)
			{
				ActionValueChanged actionvalchanged = this.ACTIONVALCHANGED;
				if (actionvalchanged != null)
				{
					actionvalchanged(this.optionAff);
				}
			}
		}
		catch (Exception)
		{
			this.MaJAffIsInProgress = false;
		}
		this.MaJAffIsInProgress = false;
	}

	public override void SetX(int _X)
	{
		this.X = _X;
		this.Lab.X = _X;
		this.Txt.X = _X;
		// The minus button sits 40 pixels further left than the half-width, which matches the size
		// 40 given to both buttons in the constructor. For example, X=200 and lengthmax 100 give
		// BtM.X=150 and BtP.X=250.
		this.BtM.X = _X - this.lengthmax / 2 - 40;
		this.BtP.X = this.lengthmax / 2 + _X;
		this.BtM.centerscreenX = this.centerscreenX;
		this.Lab.centerscreenX = this.centerscreenX;
		this.Txt.centerscreenX = this.centerscreenX;
		this.BtP.centerscreenX = this.centerscreenX;
	}

	public override void SetY(int _Y)
	{
		this.Y = _Y;
		// When a caption exists, the caption moves 10 up and the value label 10 down, so they do
		// not overlap.
		if (this.Txt.GetStr() != "")
		{
			this.Lab.Y = this.Y + 10;
		}
		else
		{
			this.Lab.Y = this.Y;
		}
		this.Txt.Y = this.Y - 10;
		int buttonsY = _Y - 5;
		this.BtM.Y = buttonsY;
		this.BtP.Y = buttonsY;
		this.Lab.centerscreenY = this.centerscreenY;
		this.Txt.centerscreenY = this.centerscreenY;
		this.BtM.centerscreenY = this.centerscreenY;
		this.BtP.centerscreenY = this.centerscreenY;
	}

	public unsafe TRGUINumericalSelection()
	{
		this.Txt = new TRGUIText();
		this.Lab = new TRGUIText();
		this.BtP = new TRGUIRoundButton();
		this.BtM = new TRGUIRoundButton();
		this.GUIType = "Nud";
		this.Txt.SetEditNum(false);
		this.Txt.centertext = true;
		this.Txt.SetStr("");
		this.Lab.SetEditNum(true);
		this.Lab.centertext = true;
		this.SetVisible(true);
		this.BtP.SetStr(" ", 40);
		this.BtP.SetSpecialDraw("Plus");
		// The round buttons' own click callbacks are turned off, because this control reads their
		// press and hover state directly.
		this.BtP.DoACTIONROUNDBUTTONCLICK = false;
		this.BtM.SetStr(" ", 40);
		this.BtM.SetSpecialDraw("Moins");
		this.BtM.DoACTIONROUNDBUTTONCLICK = false;
		this.lengthmax = 100;
		this.Lab.Setlengthmax(100);
		this.Txt.Setlengthmax(100);
		this.decformat = "";
		this.nbdec = 0;
		this.optionAff = 0;
		this.DoACTIONVALCHANGED = true;
		this.MaJAffIsInProgress = false;
		// A Windows Forms timer raises Tick on the UI thread, so OnTimeCounter runs alongside the
		// mouse handlers without extra locking.
		Timer timer = new Timer();
		this.TimeCounter = timer;
		timer.Interval = 50;
		this.TimeCounter.Tick += this.OnTimeCounter;
		this.ptrValue = null;
		this.TOUCHMODE = false;
		this.TimerActionEnabled = false;
		this.Periodic = false;
		this.IncrIsLinear = false;
		this.ForceMaJAff = false;
		this.alpha = 255;
	}

	public void Setlengthmax(int val)
	{
		this.lengthmax = val;
		this.Lab.Setlengthmax(val);
		this.Txt.Setlengthmax(val);
	}

	/// <summary>
	/// The step defaults to one hundredth of the range, but never below 1. For example, 0..50 gives
	/// 0.5, which becomes 1, and 0..1000 gives 10.
	/// </summary>
	public void Init(double _Value, double _ValueMin, double _ValueMax)
	{
		double incr = Math.Abs(_ValueMin - _ValueMax) / 100.0;
		if (incr < 1.0)
		{
			incr = 1.0;
		}
		this.Init(_Value, _ValueMin, _ValueMax, 0, incr);
	}

	public void Init(double _Value, double _ValueMin, double _ValueMax, int nbDec)
	{
		// Unlike the three-argument overload, this step has no lower bound, so it suits fractional
		// ranges such as 0..1 with step 0.01.
		this.Init(_Value, _ValueMin, _ValueMax, nbDec, Math.Abs(_ValueMin - _ValueMax) / 100.0);
	}

	public void Init(double _Value, double _ValueMin, double _ValueMax, int nbDec, double _Incr)
	{
		this.Value = _Value;
		this.ValueMin = _ValueMin;
		this.ValueMax = _ValueMax;
		this.nbdec = nbDec;
		this.Incr = _Incr;
		// Reversed bounds are swapped, so that ValueMin ≤ ValueMax holds for MajAff.
		if (_ValueMax < _ValueMin)
		{
			this.ValueMax = _ValueMin;
			this.ValueMin = _ValueMax;
		}
		// Builds the ToString pattern, for example nbDec 2 gives "0.00".
		if (nbDec > 0)
		{
			this.decformat = "0.";
			int zeros = nbDec;
			do
			{
				this.decformat += "0";
				zeros--;
			}
			while (zeros > 0);
		}
		this.MajAff();
	}

	/// <summary>
	/// Calls SetX again so that the new centering flag reaches the child parts.
	/// </summary>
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

	/// <summary>
	/// Paints the buttons first and the caption and value label last, so the text sits on top.
	/// Alpha is applied only to the caption.
	/// </summary>
	public override int Draw(System.Drawing.Graphics g)
	{
		if (!this.visible)
		{
			return -1;
		}
		this.Txt.SetAlpha(this.alpha);
		this.BtM.Draw(g);
		this.BtP.Draw(g);
		this.Txt.Draw(g);
		this.Lab.Draw(g);
		return 1;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public override bool DoMouseMove(int MX, int MY)
	{
		if (!this.visible)
		{
			return false;
		}
		this.BtM.DoMouseMove(MX, MY);
		this.BtP.DoMouseMove(MX, MY);
		this.Lab.DoMouseMove(MX, MY);
		// In touch mode, hovering alone starts the repeat. Leaving the whole control resets it.
		if (this.TOUCHMODE)
		{
			if (this.GetIsMouseOn())
			{
				if (this.BtP.GetIsMouseOn())
				{
					this.DirIncrTimer = 1;
					this.optionAff = 0;
					this.TimeCounter.Enabled = true;
				}
				if (this.BtM.GetIsMouseOn())
				{
					this.DirIncrTimer = 2;
					this.optionAff = 0;
					this.TimeCounter.Enabled = true;
				}
			}
			else
			{
				this.CountTimer = 0;
				this.DirIncrTimer = 0;
				this.optionAff = 0;
				this.TimeCounter.Enabled = false;
			}
		}
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public override bool DoMouseDown([MarshalAs(UnmanagedType.U1)] bool isrightbutton)
	{
		if (!this.visible)
		{
			return false;
		}
		this.BtM.DoMouseDown(isrightbutton);
		this.BtP.DoMouseDown(isrightbutton);
		this.Lab.DoMouseDown(isrightbutton);
		// The label's text is parsed before stepping starts, so a value typed by hand becomes the
		// base. Unparsable text resets it to 0.
		try
		{
			this.Value = Convert.ToDouble(this.Lab.GetStr());
		}
		catch (FormatException)
		{
			this.Value = 0.0;
		}
		if (this.BtP.GetIsMouseOn())
		{
			this.DirIncrTimer = 1;
			this.optionAff = 0;
			this.TimeCounter.Enabled = true;
		}
		if (this.BtM.GetIsMouseOn())
		{
			this.DirIncrTimer = 2;
			this.optionAff = 0;
			this.TimeCounter.Enabled = true;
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
		this.BtM.DoMouseUp();
		this.BtP.DoMouseUp();
		this.Lab.DoMouseUp();
		// A release after any press adds one final step. A short click therefore gives exactly one
		// Incr, and a hold gives the timer's steps plus one.
		if (this.DirIncrTimer > 0)
		{
			this.optionAff = 0;
			this.TimeCounter.Enabled = false;
			this.CountTimer = 0;
			if (this.DirIncrTimer == 1)
			{
				this.Value += this.Incr;
			}
			if (this.DirIncrTimer == 2)
			{
				this.Value -= this.Incr;
			}
			this.DirIncrTimer = 0;
			this.MajAff();
		}
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public override bool GetIsMouseOn()
	{
		if (!this.visible)
		{
			return false;
		}
		bool isOn = false;
		if (this.BtM.GetIsMouseOn())
		{
			isOn = true;
		}
		if (this.BtP.GetIsMouseOn())
		{
			isOn = true;
		}
		if (this.Lab.GetIsMouseOn())
		{
			isOn = true;
		}
		return isOn;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public bool GetClavierIsOn()
	{
		return this.Lab.GetClavierIsOn();
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public bool GetIsMouseIsPress()
	{
		if (!this.visible)
		{
			return false;
		}
		return this.BtP.GetIsMouseIsPress() || this.BtM.GetIsMouseIsPress();
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public override bool GetBtPIsMouseIsPress()
	{
		if (!this.visible)
		{
			return false;
		}
		return this.BtP.GetIsMouseIsPress();
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public override bool GetBtMIsMouseIsPress()
	{
		if (!this.visible)
		{
			return false;
		}
		return this.BtM.GetIsMouseIsPress();
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public override bool DoKeyPress(KeyPressEventArgs e)
	{
		if (!this.visible)
		{
			return false;
		}
		this.Lab.DoKeyPress(e);
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public override bool DoKeyUp(KeyEventArgs e)
	{
		if (!this.visible)
		{
			return false;
		}
		// Return commits the typed label text into Value, but it is reformatted only while the
		// label reports its keyboard is on. The key is passed to the label afterwards.
		if (e.KeyCode == Keys.Return)
		{
			try
			{
				this.Value = Convert.ToDouble(this.Lab.GetStr());
			}
			catch (FormatException)
			{
				this.Value = 0.0;
			}
			if (this.Lab.GetClavierIsOn())
			{
				this.MajAff();
			}
		}
		return this.Lab.DoKeyUp(e);
	}

	public void SetValue(double val)
	{
		this.Value = val;
		this.MajAff();
	}

	public void SetText(string _txt)
	{
		this.SetName(_txt);
		this.Txt.SetStr(_txt);
	}

	public double GetValue()
	{
		return this.Value;
	}

	public unsafe void SetptrValue(double* ptr)
	{
		this.ptrValue = ptr;
	}

	public void SetAff(PictureBox pb)
	{
		this.Lab.SetAff(pb);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public override bool SetVisible([MarshalAs(UnmanagedType.U1)] bool val)
	{
		this.Txt.visible = val;
		this.Lab.visible = val;
		this.BtM.visible = val;
		this.BtP.visible = val;
		this.visible = val;
		return val;
	}

	/// <summary>
	/// Text that cannot be parsed leaves Value unchanged, but the display is still refreshed.
	/// </summary>
	public override void SetStringValue(string _StringValue)
	{
		try
		{
			this.Value = Convert.ToDouble(_StringValue);
		}
		catch (FormatException)
		{
		}
		this.MajAff();
	}

	public override string GetStringValue()
	{
		return this.Value.ToString();
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public override bool SetDoACTIONVALCHANGED([MarshalAs(UnmanagedType.U1)] bool val)
	{
		this.DoACTIONVALCHANGED = val;
		return true;
	}

	public double GetValueMax()
	{
		return this.ValueMax;
	}

	public double GetValueMin()
	{
		return this.ValueMin;
	}

	/// <summary>
	/// The new bound takes effect at the next MajAff. The current Value is not clamped here.
	/// </summary>
	public void SetValueMax(double val)
	{
		this.ValueMax = val;
	}

	public void SetValueMin(double val)
	{
		this.ValueMin = val;
	}

	public void SetForceMaJAff([MarshalAs(UnmanagedType.U1)] bool val)
	{
		this.ForceMaJAff = val;
	}

	public override void SetAlpha(int _alpha)
	{
		this.alpha = _alpha;
	}

	public override int GetAlpha()
	{
		return this.alpha;
	}

	public int Id;

	public int NbPasMouseWheel;

	public FonctionActionTimer TimerAction;

	public ActionValueChanged ACTIONVALCHANGED;

	public bool TOUCHMODE;

	public bool TimerActionEnabled;

	public bool IncrIsLinear;

	public bool Periodic;

	private readonly TRGUIText Txt;

	private bool centerscreenX;

	private bool centerscreenY;

	private readonly TRGUIText Lab;

	private readonly TRGUIRoundButton BtP;

	private readonly TRGUIRoundButton BtM;

	private double Value;

	private double ValueMin;

	private double ValueMax;

	private double Incr;

	private int nbdec;

	private string decformat;

	/// <summary>
	/// 0 means idle, 1 counts up and 2 counts down.
	/// </summary>
	private int DirIncrTimer;

	/// <summary>
	/// Counts the timer ticks of the current hold. It sets the step size and goes back to 0 when
	/// the repeat stops.
	/// </summary>
	private int CountTimer;

	private int lengthmax;

	private unsafe double* ptrValue;

	private int optionAff;

	/// <summary>
	/// Set while MajAff runs, so that timer ticks skip overlapping refreshes.
	/// </summary>
	private bool MaJAffIsInProgress;

	private bool ForceMaJAff;

	private int alpha;

	private Timer TimeCounter;
}
