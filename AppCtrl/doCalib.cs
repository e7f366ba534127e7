/*
 * doCalib.cs
 *
 * Projector Calibration Software
 *
 */

using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Media;
using System.Text;
using System.Threading;
using static AppCtrl.AppControl;


namespace AppCtrl
{
	/// <summary>
	/// Calibration screen that drives one full projector calibration pass on a background thread
	/// and animates its progress on a second one. The worker walks phases 0 to 4 in the status
	/// field: log before, gamma measurement, colour measurement, calculation and writing, and log
	/// after. The paint handlers read that same field together with cntStep and cntProgress to draw
	/// the percentage and the row markers.
	/// </summary>
	public class doCalib : System.Windows.Forms.Form
	{
		/// <summary>
		/// Sets the counters to a stopped, empty state. The value 20 for stepGamma is only a
		/// starting value, because doCalib_Load replaces it from gammaCalibType before either
		/// thread starts.
		/// </summary>
		public doCalib()
		{
			InitializeComponent();

			//---  Title strings  ---
			Title.Text = Program.mainCtrl.rm.GetString("str_title_doCalib");

			status = 0;
			cntStep = 0;
			cntProgress = 0;
			stepGamma = 20;
			calibStart_Stop = false;
			click_flag = false;
		}

		/// <summary>
		/// Exposes the current phase. It reads 0 to 4 while a pass runs, 5 once the worker's loop
		/// has finished, and 0 again after Stop or a reconnect resets it.
		/// </summary>
		public int statusCalib
		{
			get { return status; }
			set { status = value; }
		}

		#region logLogFunc

		// RGB のガンマ校正の結果ログ  
		private void gammaLogToText(int color, int step, double value)
		{
			// step is zero-based, so step 0 prints as "01". The value is padded to the 0000.00
			// pattern, so 12.3456 prints as "0012.35". The color argument is not written into the
			// text; the caller writes a "Start Red/Green/Blue" header before each colour's run
			// instead.
			string str_message1 = string.Format(" Step  {0,0:D2}: ->   Value :  {1, 6:0000.00}\r\n", step + 1, value);

			// Log is a UI control, so the worker thread reaches this method only through Invoke
			// with a delegateGammaLogToText, never by a direct call.
			Log.AppendText(str_message1);
		}

		// カラー校正の結果ログ  
		private void colorLogToText(int step, double value_x, double value_y, double value_z)
		{
			string str_color;

			// The labels follow the colorCalib(i) index used by the colour loops: 0 White, 1 Red,
			// 2 Green, 3 Blue. Any other step gets a single space and no colour name.
			switch(step){
				case 0:
					str_color = " White\r\n";
					break;
				case 1:
					str_color = " Red\r\n";
					break;
				case 2:
					str_color = " Green\r\n";
					break;
				case 3:
					str_color = " Blue\r\n";
					break;
				default:
					str_color = " ";
					break;
			}

			// Each component is padded to 0000.000 in a field at least seven characters wide, so
			// an X of 52.34 prints as "0052.340".
			string str_message2 = string.Format("    X :    {0, 7:0000.000},    Y :    {1, 7:0000.000},    Z :    {2, 7:0000.000}\r\n", value_x, value_y, value_z);

			Log.AppendText(str_color + str_message2);
		}

		// 色純度補正の測定結果ログ
		private void logLogToText(int step, double value_x, double value_y, double value_z)
		{
			string str_color = "";

			// The step is the logCalib(i) pattern index 0 to 14 from the before and after logs:
			// six full-level colours, then gray in 12.5% steps, then white. Index 6 has no case,
			// so it falls to the default with an empty label.
			switch(step){
				case 0:
					str_color = " Red\t(100.0%) ->";
					break;
				case 1:
					str_color = " Green\t(100.0%) ->";
					break;
				case 2:
					str_color = " Blue\t(100.0%) ->";
					break;
				case 3:
					str_color = " Cyan\t(100.0%) ->";
					break;
				case 4:
					str_color = " Magenta\t(100.0%) ->";
					break;
				case 5:
					str_color = " Yellow\t(100.0%) ->";
					break;
				case 7:
					str_color = " Gray\t(  12.5%) ->";
					break;
				case 8:
					str_color = " Gray\t(  25.0%) ->";
					break;
				case 9:
					str_color = " Gray\t(  37.5%) ->";
					break;
				case 10:
					str_color = " Gray\t(  50.0%) ->";
					break;
				case 11:
					str_color = " Gray\t(  62.5%) ->";
					break;
				case 12:
					str_color = " Gray\t(  75.0%) ->";
					break;
				case 13:
					str_color = " Gray\t(  87.5%) ->";
					break;
				case 14:
					str_color = " White\t(100.0%) ->";
					break;
				default:
					str_color = "";
					break;
			}

			// Converts XYZ into chromaticity and luminance: tmp is x = X/(X+Y+Z), xx is y =
			// Y/(X+Y+Z), and yy is Y itself, printed as Lv. For example, X=20, Y=30, Z=50 gives x
			// 0.200, y 0.300 and Lv 0030.00.
			double tmp = 0, xx = 0, yy = 0;

			// Callers clamp negative readings to 0 before logging, so the sum can be exactly 0,
			// for instance after a failed reading. This guard keeps that case from dividing by
			// zero and prints zeros instead.
			if((value_x + value_y + value_z) > 0){
				tmp = value_x / (value_x + value_y + value_z);
				xx = value_y / (value_x + value_y + value_z);
				yy = value_y;
			}
			else{
				tmp = 0;
				xx = 0;
				yy = 0;
			}

			string str_message2;

			// Step 6 also has an empty label, so nothing at all is appended for it, although the
			// caller still counts it as one of the 15 steps.
			if(step != 6){
				str_message2 = string.Format("  x :{0, 7:F3},  y :{1, 07:F3},  Lv :  {2, 6:0000.00}\r\n", tmp, xx, yy);
			}
			else{
				str_message2 = "";
			}

			Log.AppendText(str_color + str_message2);
		}


		/// <summary>
		/// Plain pass-through to the Log box, used as the Invoke target for every free-text line
		/// the calibration threads write.
		/// </summary>
		private void messageToText(string str_message)
		{
			Log.AppendText(str_message);
		}
		
		#endregion

		#region showProgress

		/// <summary>
		/// Top-left position of the progress picture box for phases 0 and 1. The same pair is used
		/// to put the box back when a run is stopped or reconnected.
		/// </summary>
		private const int PROGRESS_X = 220;
		private const int PROGRESS_Y = 75;

		private const int STATUS_X = 218;
		private const int STATUS_Y = 198;

		/// <summary>
		/// 110 is the vertical distance between consecutive rows. The progress box Y positions 75,
		/// 185, 295 and 405, and the label Y positions 42, 152, 262 and 372, each step by it.
		/// </summary>
		private const int OFFFSET = 110;

		/// <summary>
		/// Progress denominator for the gamma part of phase 3: three makeP1Data calls plus 32 LUT
		/// writes for each LUT index give 3 + 96 = 99 when the GammaLut range covers three indices.
		/// </summary>
		private const int GAMMA_CALC_STEP = 99;
		/// <summary>
		/// Progress denominator for the colour part of phase 3, one for each of these calls:
		/// makeM2Data, two readMatrixFromSAX, makeM0Data and two writeMatrixToSAX.
		/// </summary>
		private const int COLOR_CALC_STEP = 6;

		/// <summary>
		/// Milliseconds waited before setBypass, so the projector can finish switching the image
		/// first.
		/// </summary>
		private const int START_WAIT_TIME = 5000;
		/// <summary>
		/// Milliseconds of settling time between showing a gamma or colour pattern and reading the
		/// sensor. It is used only in the NX9/NX7/NX5 path.
		/// </summary>
		private const int MEASURE_WAIT_TIME = 10;

		/// <summary>
		/// Shared between threads. The worker advances it, the paint handlers and
		/// changeStatusLocation read it, and Stop or a reconnect sets it back to 0. The worker's
		/// do-while starts from whatever value is here.
		/// </summary>
		private int status;						// 0~4 測定ステップ判別用  
		/// <summary>
		/// Numerator of the percentage shown in progress_Paint. Each phase normally resets it to 0
		/// and adds one per completed step, and skip branches add a whole phase's worth at once.
		/// </summary>
		private int cntStep;					// 1 ステップ当たりの自身のステップをカウントします  
		/// <summary>
		/// Number of gamma points per colour. It is set from gammaCalibType on load and overwritten
		/// by startCalib in phase 1, so the phase-1 denominator is stepGamma × 3.
		/// </summary>
		private int stepGamma;				// ガンマ測定ステップ数
		/// <summary>
		/// 0 means nothing to restore. The ZEUS and NX paths set it to 1 after switching low
		/// latency off, and phase 4 restores it and clears it again.
		/// </summary>
		int ll_status_before;					// ゆるゆるモード切替前のステータスを保持する
		/// <summary>
		/// Filled by getCMDStatus only when low latency was on. A non-zero value is written back,
		/// then cleared to 0, in phase 4 of the ZEUS and NX paths.
		/// </summary>
		int cmd_status_before;					// ダイレクトコマンド切替前のステータスを保持する
		
		/// <summary>
		/// True while the calibration threads have been started by Load or Stop. Stop_MouseUp uses
		/// it to decide between aborting and starting, and Stop_MouseEnter uses it to pick the help
		/// text.
		/// </summary>
		private bool calibStart_Stop;			// Start/Stop
		
		/// <summary>
		/// Animation frame index 0 to 6. It is advanced only by showProgress and read by
		/// progress_Paint to decide which dots to draw.
		/// </summary>
		private int cntProgress;				// プログレスのカウント用  

		// 分割されたスレッド。  
		Thread calibThread;
		/// <summary>
		/// Both threads are created in doCalib_Load and again on every Stop-to-start. Stop,
		/// showMessage, showErrorMessage and FormClosing abort them.
		/// </summary>
		Thread progressThread;
		
		/// <summary>
		/// Runs on the UI thread through Invoke from showProgress, about every 200 ms. It moves the
		/// 135-pixel progress box beside the active row: phases 0 and 1 share the top row, and any
		/// other status, such as 5 at the end, leaves it where it is.
		/// </summary>
		private void changeStatusLocation()
		{
			switch(status){
				case 0:		//　ログ測定のためのプログレス位置  
					progress.Location = new Point(PROGRESS_X, PROGRESS_Y);
					break;
				case 1:
					progress.Location = new Point(PROGRESS_X, PROGRESS_Y);
					break;
				case 2:
					progress.Location = new Point(PROGRESS_X, 185);
					break;
				case 3:
					progress.Location = new Point(PROGRESS_X, 295);
					break;
				case 4:
					progress.Location = new Point(PROGRESS_X, 405);
					break;
				default:
					break;
			}
		}

		// プログレスアニメーション  （ループ用メソッド）
		private void showProgress()
		{
			// Location changes must happen on the UI thread, so the animation loop wraps
			// changeStatusLocation in a delegate for Invoke.
			delegateChangeStatusLocation changeStatus = new delegateChangeStatusLocation(changeStatusLocation);

			// There is no exit condition. The loop ends only when the thread is aborted by Stop,
			// showMessage, showErrorMessage or FormClosing.
			while(true){
				// Invoke blocks until the UI thread has run the move, so the box is in place
				// before this frame's repaint is requested.
				Invoke(changeStatus);

				// 200 ms per frame over seven frames (0 to 6) gives one full dot cycle every 1.4
				// seconds.
				Thread.Sleep(200);
				cntProgress++;

				// Wraps 6 back to 0, keeping cntProgress in the 0 to 6 range that the dot branches
				// in progress_Paint expect.
				if(cntProgress == 7){ cntProgress = 0; }

				// Both boxes are repainted every frame, so the percentage, the dots and the
				// highlighted row label follow cntStep and status without the worker touching the
				// UI.
				progress.Invalidate();
				progress_label.Invalidate();
			}
		}

		/// <summary>
		/// Paints the percentage text and the dot animation inside the progress box, using status,
		/// cntStep and cntProgress as the worker and animation threads last left them.
		/// </summary>
		private void progress_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.SmoothingMode = SmoothingMode.HighQuality;

			int val;

			// Picks the total step count of the current phase as the denominator, so that cntStep
			// / val reaches 100% when that phase ends.
			switch(status){
				case 0:
					// In phase 0 the 15 log readings are counted only when gamma or colour is
					// enabled. Otherwise the phase adds a single step, so a denominator of 1 shows
					// 100% at once.
					if(Program.mainCtrl.swGamma || Program.mainCtrl.swColor)
						val = 15;
					else
						val = 1;
					break;
				case 1:
					// Three colours times stepGamma points. With 20 points, val is 60, and 30
					// completed readings show 50%.
					val = stepGamma * 3;
					break;
				case 2:
					// On ZEUS_Z1, phase 2 repeats for each of the four LD current types four
					// readings plus six calculation steps, 4 × 10 = 40. The skip branch there adds
					// 16 + 24 = 40 to match. Other types have only the four colour readings.
					if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1)
						val = 40;
					else
						val = 4;
					break;
				case 3:
					// On ZEUS_Z1 the colour calculation already ran in phase 2, so phase 3 counts
					// only the 99 gamma steps. Other types count 99 + 6 = 105.
					if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1)
						val = GAMMA_CALC_STEP;
					else
						val = GAMMA_CALC_STEP + COLOR_CALC_STEP;
					break;
				case 4:
					val = 15;
					break;
				default:
					val = 1;
					break;
			}

			// Integer division truncates, so 7 of 15 shows " 46%". The value is right-aligned in
			// three characters. After the loop ends, status 5 falls to the default val of 1, and
			// cntStep set to 1 shows "100%".
			string strMessage = string.Format(" {0,3:D}%", cntStep * 100 / val);

			// Brushes and the font are created on every paint and disposed at the end, so every
			// path through the switches must leave each sb variable assigned.
			SolidBrush sb1 = new SolidBrush(Color.FromArgb(210, 190, 190));
			Font msgFont = new Font("Arial", 9, FontStyle.Bold);

			g.DrawString(strMessage, msgFont, sb1, 40, 115);		// 5% とかのメッセージ

			SolidBrush sb2;
			SolidBrush sb3;
			SolidBrush sb4;
			SolidBrush sb5;
			SolidBrush sb6;
			SolidBrush sb7;

			// Phases 0, 2 and 4 use six pastel colours, phase 1 a gray ramp that lightens left to
			// right, and phase 3 a light colour (sb2) against a dark one (sb3). Any other status,
			// including 5, gets six equal light grays.
			switch(status){
				case 0:
					sb2 = new SolidBrush(Color.FromArgb(224, 160, 160));
					sb3 = new SolidBrush(Color.FromArgb(224, 224, 160));
					sb4 = new SolidBrush(Color.FromArgb(160, 224, 160));
					sb5 = new SolidBrush(Color.FromArgb(160, 224, 224));
					sb6 = new SolidBrush(Color.FromArgb(160, 160, 224));
					sb7 = new SolidBrush(Color.FromArgb(224, 160, 224));
					break;

				case 1:
					sb2 = new SolidBrush(Color.FromArgb(96, 96, 96));
					sb3 = new SolidBrush(Color.FromArgb(128, 128, 128));
					sb4 = new SolidBrush(Color.FromArgb(160, 160, 160));
					sb5 = new SolidBrush(Color.FromArgb(192, 192, 192));
					sb6 = new SolidBrush(Color.FromArgb(204, 204, 204));
					sb7 = new SolidBrush(Color.FromArgb(255, 255, 255));
					break;

				case 2:
					sb2 = new SolidBrush(Color.FromArgb(224, 160, 160));
					sb3 = new SolidBrush(Color.FromArgb(224, 224, 160));
					sb4 = new SolidBrush(Color.FromArgb(160, 224, 160));
					sb5 = new SolidBrush(Color.FromArgb(160, 224, 224));
					sb6 = new SolidBrush(Color.FromArgb(160, 160, 224));
					sb7 = new SolidBrush(Color.FromArgb(224, 160, 224));
					break;

				case 3:
					sb2 = new SolidBrush(Color.FromArgb(224, 224, 224));
					sb3 = new SolidBrush(Color.FromArgb(96, 96, 96));
					sb4 = new SolidBrush(Color.FromArgb(224, 224, 224));
					sb5 = new SolidBrush(Color.FromArgb(128, 128, 128));
					sb6 = new SolidBrush(Color.FromArgb(128, 128, 128));
					sb7 = new SolidBrush(Color.FromArgb(128, 128, 128));
					break;

				case 4:
					sb2 = new SolidBrush(Color.FromArgb(224, 160, 160));
					sb3 = new SolidBrush(Color.FromArgb(224, 224, 160));
					sb4 = new SolidBrush(Color.FromArgb(160, 224, 160));
					sb5 = new SolidBrush(Color.FromArgb(160, 224, 224));
					sb6 = new SolidBrush(Color.FromArgb(160, 160, 224));
					sb7 = new SolidBrush(Color.FromArgb(224, 160, 224));
					break;

				default:
					sb2 = new SolidBrush(Color.FromArgb(224, 224, 224));
					sb3 = new SolidBrush(Color.FromArgb(224, 224, 224));
					sb4 = new SolidBrush(Color.FromArgb(224, 224, 224));
					sb5 = new SolidBrush(Color.FromArgb(224, 224, 224));
					sb6 = new SolidBrush(Color.FromArgb(224, 224, 224));
					sb7 = new SolidBrush(Color.FromArgb(224, 224, 224));
					break;
			}

			// For phases 1 and 2 the dots build up: frame n draws the first n dots, so frame 0
			// shows none and frame 6 all six. The dots grow from 7.5 to 14 pixels wide left to
			// right. The | operator evaluates both sides, which gives the same result here as ||.
			if(status==1 | status==2){
				if(cntProgress != 0){
					g.FillEllipse(sb2, 20, 56.25f, 7.5f, 7.5f);
					if(cntProgress != 1){
						g.FillEllipse(sb3, 31.5f, 55.75f, 8.5f, 8.5f);
						if(cntProgress != 2){
							g.FillEllipse(sb4, 44, 55.25f, 9.5f, 9.5f);
							if(cntProgress != 3){
								g.FillEllipse(sb5, 57.5f, 54.5f, 11f, 11f);
								if(cntProgress != 4){
									g.FillEllipse(sb6, 72.5f, 53.75f, 12.5f, 12.5f);
									if(cntProgress != 5){
										g.FillEllipse(sb7, 89, 53f, 14f, 14f);
									}
								}
							}
						}
					}
				}
			}
			else if(status==3){
				// In phase 3 all six dots are drawn each frame in the dark sb3 colour, with the
				// dot at position cntProgress drawn in the light sb2 colour. Frame 0 leaves every
				// dot dark.
				if(cntProgress == 1){
					g.FillEllipse(sb2, 20, 56.25f, 7.5f, 7.5f);
					g.FillEllipse(sb3, 31.5f, 55.75f, 8.5f, 8.5f);
					g.FillEllipse(sb3, 44, 55.25f, 9.5f, 9.5f);
					g.FillEllipse(sb3, 57.5f, 54.5f, 11f, 11f);
					g.FillEllipse(sb3, 72.5f, 53.75f, 12.5f, 12.5f);
					g.FillEllipse(sb3, 89, 53f, 14f, 14f);
				}
				else if(cntProgress == 2){
					g.FillEllipse(sb3, 20, 56.25f, 7.5f, 7.5f);
					g.FillEllipse(sb2, 31.5f, 55.75f, 8.5f, 8.5f);
					g.FillEllipse(sb3, 44, 55.25f, 9.5f, 9.5f);
					g.FillEllipse(sb3, 57.5f, 54.5f, 11f, 11f);
					g.FillEllipse(sb3, 72.5f, 53.75f, 12.5f, 12.5f);
					g.FillEllipse(sb3, 89, 53f, 14f, 14f);
				}
				else if(cntProgress == 3){
					g.FillEllipse(sb3, 20, 56.25f, 7.5f, 7.5f);
					g.FillEllipse(sb3, 31.5f, 55.75f, 8.5f, 8.5f);
					g.FillEllipse(sb2, 44, 55.25f, 9.5f, 9.5f);
					g.FillEllipse(sb3, 57.5f, 54.5f, 11f, 11f);
					g.FillEllipse(sb3, 72.5f, 53.75f, 12.5f, 12.5f);
					g.FillEllipse(sb3, 89, 53f, 14f, 14f);
				}
				else if(cntProgress == 4){
					g.FillEllipse(sb3, 20, 56.25f, 7.5f, 7.5f);
					g.FillEllipse(sb3, 31.5f, 55.75f, 8.5f, 8.5f);
					g.FillEllipse(sb3, 44, 55.25f, 9.5f, 9.5f);
					g.FillEllipse(sb2, 57.5f, 54.5f, 11f, 11f);
					g.FillEllipse(sb3, 72.5f, 53.75f, 12.5f, 12.5f);
					g.FillEllipse(sb3, 89, 53f, 14f, 14f);
				}
				else if(cntProgress == 5){
					g.FillEllipse(sb3, 20, 56.25f, 7.5f, 7.5f);
					g.FillEllipse(sb3, 31.5f, 55.75f, 8.5f, 8.5f);
					g.FillEllipse(sb3, 44, 55.25f, 9.5f, 9.5f);
					g.FillEllipse(sb3, 57.5f, 54.5f, 11f, 11f);
					g.FillEllipse(sb2, 72.5f, 53.75f, 12.5f, 12.5f);
					g.FillEllipse(sb3, 89, 53f, 14f, 14f);
				}
				else if(cntProgress == 6){
					g.FillEllipse(sb3, 20, 56.25f, 7.5f, 7.5f);
					g.FillEllipse(sb3, 31.5f, 55.75f, 8.5f, 8.5f);
					g.FillEllipse(sb3, 44, 55.25f, 9.5f, 9.5f);
					g.FillEllipse(sb3, 57.5f, 54.5f, 11f, 11f);
					g.FillEllipse(sb3, 72.5f, 53.75f, 12.5f, 12.5f);
					g.FillEllipse(sb2, 89, 53f, 14f, 14f);
				}
				else{
					g.FillEllipse(sb3, 20, 56.25f, 7.5f, 7.5f);
					g.FillEllipse(sb3, 31.5f, 55.75f, 8.5f, 8.5f);
					g.FillEllipse(sb3, 44, 55.25f, 9.5f, 9.5f);
					g.FillEllipse(sb3, 57.5f, 54.5f, 11f, 11f);
					g.FillEllipse(sb3, 72.5f, 53.75f, 12.5f, 12.5f);
					g.FillEllipse(sb3, 89, 53f, 14f, 14f);
				}
			}
			else if((status==0 | status==4)){
				// In phases 0 and 4 only one dot is drawn, at position cntProgress in its own
				// colour, so a single dot appears to travel. Frame 0 draws nothing.
				if(cntProgress == 1){
					g.FillEllipse(sb2, 20, 56.25f, 7.5f, 7.5f);
				}
				else if(cntProgress == 2){
					g.FillEllipse(sb3, 31.5f, 55.75f, 8.5f, 8.5f);
				}
				else if(cntProgress == 3){
					g.FillEllipse(sb4, 44, 55.25f, 9.5f, 9.5f);
				}
				else if(cntProgress == 4){
					g.FillEllipse(sb5, 57.5f, 54.5f, 11f, 11f);
				}
				else if(cntProgress == 5){
					g.FillEllipse(sb6, 72.5f, 53.75f, 12.5f, 12.5f);
				}
				else if(cntProgress == 6){
					g.FillEllipse(sb7, 89, 53f, 14f, 14f);
				}
			}

			// Disposes every brush and the font created in this handler, so none are kept between
			// frames.
			sb1.Dispose();
			msgFont.Dispose();
			sb2.Dispose();
			sb3.Dispose();
			sb4.Dispose();
			sb5.Dispose();
			sb6.Dispose();
			sb7.Dispose();
		}

		#endregion

		#region progress_label_Paint

		/// <summary>
		/// Draws the four row names beside the progress box. The active row gets a translucent
		/// triangle behind it and its name in orange regular type; the other names are gray italic.
		/// </summary>
		private void progress_label_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.SmoothingMode = SmoothingMode.HighQuality;

			string str_gradation = " Gamma ";
			string str_color     = " Color ";
			string str_data      = " Data ";
			string str_log       = " Log ";

			// bigFont (italic) is used for inactive names and foundFont (regular) for the active
			// one. Both are created and disposed on every paint.
			Font bigFont        = new Font("Arial", 20, FontStyle.Italic);
			Font foundFont		 = new Font("Arial", 20, FontStyle.Regular);

			// The first Color.FromArgb argument is alpha, so the gray text is partly transparent
			// (204) and the triangle is mostly transparent (64).
			SolidBrush sb_grayItalic = new SolidBrush(Color.FromArgb(204, 160, 160, 160));
			SolidBrush sb_orange = new SolidBrush(Color.FromArgb(255, 240, 160, 0));
			SolidBrush sb_slantedSquare = new SolidBrush(Color.FromArgb(64, 192, 192, 192));

			switch(status){
				// Phase 0 draws only the triangle and the word " Log " in the top row. The Gamma,
				// Color and Data names are not drawn while the before-log runs.
				case 0:
					PointF[] p0 = {
                                        	new PointF(5.0F, 20.0F),
                                        	new PointF(180.0F, 60.0F),
                                        	new PointF(5.0F, 100.0F)
                                     	};

					g.FillPolygon(sb_slantedSquare, p0);

					g.DrawString(str_log, bigFont, sb_grayItalic, 20, 42);
					break;

				case 1:
					PointF[] p1 = {
                                        	new PointF(5.0F, 20.0F),
                                        	new PointF(180.0F, 60.0F),
                                        	new PointF(5.0F, 100.0F)
                                     	};

					g.FillPolygon(sb_slantedSquare, p1);

					// The triangle spans Y 20 to 100 around the first row, and the gamma name is
					// drawn there in orange. Each later phase moves the triangle down by 110
					// pixels.
					g.DrawString(str_gradation, foundFont, sb_orange, 5, 42);

					g.DrawString(str_color, bigFont, sb_grayItalic, 10, 152);
					g.DrawString(str_data, bigFont, sb_grayItalic, 15, 262);
					g.DrawString(str_log, bigFont, sb_grayItalic, 20, 372);
					break;

				case 2:
					PointF[] p2 = {
                                        	new PointF(5.0F, 130.0F),
                                        	new PointF(180.0F, 170.0F),
                                        	new PointF(5.0F, 210.0F)
                                     	};

					g.FillPolygon(sb_slantedSquare, p2);

					g.DrawString(str_gradation, bigFont, sb_grayItalic, 5, 42);

					g.DrawString(str_color, foundFont, sb_orange, 10, 152);
					g.DrawString(str_data, bigFont, sb_grayItalic, 15, 262);
					g.DrawString(str_log, bigFont, sb_grayItalic, 20, 372);
					break;

				case 3:
					PointF[] p3 = {
                                        	new PointF(5.0F, 240.0F),
                                        	new PointF(180.0F, 280.0F),
                                        	new PointF(5.0F, 320.0F)
                                     	};

					g.FillPolygon(sb_slantedSquare, p3);

					g.DrawString(str_gradation, bigFont, sb_grayItalic, 5, 42);
					g.DrawString(str_color, bigFont, sb_grayItalic, 10, 152);

					g.DrawString(str_data, foundFont, sb_orange, 15, 262);
					g.DrawString(str_log, bigFont, sb_grayItalic, 20, 372);
					break;

				case 4:
					PointF[] p4 = {
                                        	new PointF(5.0F, 350.0F),
                                        	new PointF(180.0F, 390.0F),
                                        	new PointF(5.0F, 430.0F)
                                     	};

					g.FillPolygon(sb_slantedSquare, p4);

					g.DrawString(str_gradation, bigFont, sb_grayItalic, 5, 42);
					g.DrawString(str_color, bigFont, sb_grayItalic, 10, 152);
					g.DrawString(str_data, bigFont, sb_grayItalic, 15, 262);

					g.DrawString(str_log, foundFont, sb_orange, 20, 372);
					break;

				// Any other status, such as 5 after the pass ends, shows all four names in gray
				// with no triangle.
				default:
					g.DrawString(str_gradation, bigFont, sb_grayItalic, 5, 42);
					g.DrawString(str_color, bigFont, sb_grayItalic, 10, 152);
					g.DrawString(str_data, bigFont, sb_grayItalic, 15, 262);
					g.DrawString(str_log, bigFont, sb_grayItalic, 20, 372);
					break;
			}

			bigFont.Dispose();
			foundFont.Dispose();
			sb_grayItalic.Dispose();
			sb_orange.Dispose();
			sb_slantedSquare.Dispose();
		}

		#endregion

		#region measureIt

		// 測定の実行  
		private void measureIt(double sec, measureType type)
		{
			// Thin wrapper that forwards the wait time and measurement type to getValue unchanged.
			Program.mainCtrl.getValue(sec, type);
		}

		#endregion

		#region プロジェクタ校正処理

		/// <summary>
		/// Run on the UI thread through Invoke(closeForm) as the worker's last action. It shows the
		/// result form, then hides and closes this one. Closing raises doCalib_FormClosing, which
		/// aborts both calibration threads.
		/// </summary>
		private void closeThisForm()
		{
			resultCalib form = new resultCalib();

			form.ShowInTaskbar = true;
			form.Visible = true;
			Visible = false;
			ShowInTaskbar = false;

			Close();
		}

		#region 通常の校正 - protrate 用

		/// <summary>
		/// Calibration pass for projector types other than ZEUS_Z1 and NX9/NX7/NX5, run on
		/// calibThread. Every UI update goes through Invoke. After each projector command,
		/// Invoke(showMsg) gives showMessage the chance to end the run when process_type is no
		/// longer 0.
		/// </summary>
		private void DoCalib()
		{
			// Delegates wrapping the form's UI methods, so the worker can marshal them to the UI
			// thread with Invoke.
			delegateGammaLogToText    logGamma  = new delegateGammaLogToText(gammaLogToText);
			delegateColorLogToText    logColor  = new delegateColorLogToText(colorLogToText);
			delegateLogLogToText      logLog    = new delegateLogLogToText(logLogToText);
			delegateMessageToText     logMsg    = new delegateMessageToText(messageToText);
			delegateShowMessage       showMsg   = new delegateShowMessage(showMessage);
			delegateShowErrorMessage  showEMsg  = new delegateShowErrorMessage(showErrorMessage);
			delegateCloseThisForm     closeForm = new delegateCloseThisForm(closeThisForm);

			// Custom プロファイルかどうかを判定する
			bool b_Flag; 
			// Any of the profiles Custom1 to Custom6 sets b_Flag. The header then prints " - " for
			// Color Temp and Gamma instead of their OSD names.
			if((Program.mainCtrl.osdName.colorProfile == "Custom1"))
				b_Flag = true;
			else if((Program.mainCtrl.osdName.colorProfile == "Custom2"))
				b_Flag = true;
			else if((Program.mainCtrl.osdName.colorProfile == "Custom3"))
				b_Flag = true;
			else if((Program.mainCtrl.osdName.colorProfile == "Custom4"))
				b_Flag = true;
			else if((Program.mainCtrl.osdName.colorProfile == "Custom5"))
				b_Flag = true;
			else if((Program.mainCtrl.osdName.colorProfile == "Custom6"))
				b_Flag = true;
			else
				b_Flag = false;

			// One pass of the loop handles the phase in status and then increments it, so phases
			// run 0 to 4 in order and the loop ends at 5. Because status is a field, a pass
			// started after Stop begins at 0, since Stop resets it there.
			do{
				string str_message;

				switch(status){

					//--- 情報確認後 ------------------------------------------------------
					case 0:
						str_message = "\r\n**************************************************\r\n";
						Invoke(logMsg, new object[]{str_message});
						str_message = "                                Start Calibration";
						Invoke(logMsg, new object[]{str_message});
						str_message = "\r\n**************************************************\r\n";
						Invoke(logMsg, new object[]{str_message});

						str_message = "\r\n start time :";
						// The start time uses the local clock in yyyy/MM/dd HH:mm:ss form,
						// matching the finish time written in phase 4.
						str_message += System.DateTime.Now.ToString(" yyyy/MM/dd  HH:mm:ss \r\n");
						Invoke(logMsg, new object[]{str_message});

						str_message = "\r\n  Picture Mode" + "\t: ";
						str_message += Program.mainCtrl.osdName.pictureMode;
						str_message += "\r\n  Color Profile" + "\t: ";
						str_message += Program.mainCtrl.osdName.colorProfile;
						str_message += "\r\n  Color Temp." + "\t: ";
						if(!b_Flag){
							str_message += Program.mainCtrl.osdName.colorTemp;
						}
						else{
							str_message += " - ";
						}
						str_message += "\r\n  Gamma " + "\t\t: ";
						if(!b_Flag){
							str_message += Program.mainCtrl.osdName.gamma;
						}
						else{
							str_message += " - ";
						}

						str_message += "\r\n\r\n  Serial No. " + "\t: ";
						// The serial number shown is the current_num entry of serial_number.
						str_message += Program.mainCtrl.serial_number[Program.mainCtrl.current_num];
						Invoke(logMsg, new object[]{str_message});

						// For these six types, the image is given 5 seconds to switch before
						// setBypass. resetDDR and resetBypass after the loop undo it.
						if( Program.mainCtrl.PJ_Type == ProjectorType.X750 ||
							Program.mainCtrl.PJ_Type == ProjectorType.X550 ||
							Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 ||
							Program.mainCtrl.PJ_Type == ProjectorType.NX9 ||
							Program.mainCtrl.PJ_Type == ProjectorType.NX7 ||
							Program.mainCtrl.PJ_Type == ProjectorType.NX5){

							// ＤＤの最終投影変換出力を校正画像出力バッファに変更する。 
							Thread.Sleep(START_WAIT_TIME);			// 画像切り替えにかかる時間待ち  
							Program.mainCtrl.setBypass();
						}

						//--- ガンマ・色調補正が必要ならば ------------------------------
						if(Program.mainCtrl.swGamma || Program.mainCtrl.swColor){
							// The before-log runs only when gamma or colour is enabled. cntStep is
							// reset so the 15 readings count 0 to 15 against phase 0's denominator
							// of 15.
							str_message = "\r\n\r\n >>>> Log before calibration \r\n";
							Invoke(logMsg, new object[]{str_message});

							//パターン送る前にリセットしておく
							cntStep = 0;

							//OSDリセット（CED）
							if(Program.mainCtrl.OnDDAdjustPattern){
								// Turns the adjust pattern off first, but only when it is reported
								// on.
								Program.mainCtrl.setAdjustPattern(0);
								Invoke(showMsg);
							}

							//パターン（2D or 3D）の準備
							if(Program.mainCtrl.source_type == SourceType._2D60Hz | Program.mainCtrl.source_type == SourceType._2D24Hz |
								Program.mainCtrl.source_type == SourceType._2D4K60Hz | Program.mainCtrl.source_type == SourceType._2D4K24Hz){
								// 2D sources (60/24 Hz and 4K 60/24 Hz) use pattern 0 with true,
								// 3D 24 Hz uses pattern 2 and 3D 60 Hz pattern 4. Any other source
								// calls pattern 0 with false.
								Program.mainCtrl.setSaxPattern(0, true);
							}
							else if(Program.mainCtrl.source_type == SourceType._3D24Hz){
								Program.mainCtrl.setSaxPattern(2, true);
							}
							else if(Program.mainCtrl.source_type == SourceType._3D60Hz){
								Program.mainCtrl.setSaxPattern(4, true);
							}
							else{
								Program.mainCtrl.setSaxPattern(0, false);
							}
							Invoke(showMsg);

							// Compatible に変更する  
							str_message = " >>>>\r\n";
							Invoke(logMsg, new object[]{str_message});
							// The readings are taken between setToCompatible and setToCEDIA; the
							// same pairing frames the after-log and the gamma data writes.
							Program.mainCtrl.setToCompatible();
							Invoke(showMsg);
							str_message = " >>>>\r\n\r\n";
							Invoke(logMsg, new object[]{str_message});

							// Fifteen readings with pattern indices 0 to 14. The same indices
							// select the labels in logLogToText.
							for(int i=0;i<15;i++){
								// measureText の表示を行う。（無いと NULL 参照エラーになる）  
								double sec = Program.mainCtrl.logCalib(i);
								Invoke(showMsg);

								// getValue leaves its result in X_val, Y_val and Z_val on
								// mainCtrl, waiting the time returned by logCalib for this
								// pattern. The values are read straight back out below.
								Program.mainCtrl.getValue(sec, measureType.BACK_XYZ);

								// A Y of -1 marks a failed reading. showErrorMessage then runs on
								// the UI thread; on Retry with a good reconnect it aborts this
								// thread, otherwise it closes the form.
								if(Program.mainCtrl.Y_val == -1){	// 測定失敗の場合  
									Invoke(showEMsg);
								}

								// Negative readings, including the -1 failure marker, are clamped
								// to 0, so the chromaticity calculation and the stored logs never
								// see negative values.
								if(Program.mainCtrl.X_val < 0){
									Program.mainCtrl.X_val = 0;
								}

								if(Program.mainCtrl.Y_val < 0){
									Program.mainCtrl.Y_val = 0;
								}

								if(Program.mainCtrl.Z_val < 0){
									Program.mainCtrl.Z_val = 0;
								}

								// Readings are divided by 1000, so an X_val of 52340 is stored as
								// 52.34. The RED, GREEN and BLUE slots of log_before hold X, Y and
								// Z respectively.
								Program.mainCtrl.log_before[(int)RGBW_TYPE.RED,i]   = Program.mainCtrl.X_val / 1000;
								Program.mainCtrl.log_before[(int)RGBW_TYPE.GREEN,i] = Program.mainCtrl.Y_val / 1000;
								Program.mainCtrl.log_before[(int)RGBW_TYPE.BLUE,i]  = Program.mainCtrl.Z_val / 1000;

								// Invoke takes the arguments as an object array, boxing the step
								// and the three doubles for logLogToText.
								Invoke(logLog, new object[]{i, Program.mainCtrl.log_before[(int)RGBW_TYPE.RED,i], Program.mainCtrl.log_before[(int)RGBW_TYPE.GREEN,i], Program.mainCtrl.log_before[(int)RGBW_TYPE.BLUE,i]});
								cntStep++;
							}

							// Returns from compatible mode once the 15 readings are done. The
							// showMsg check comes after it.
							Program.mainCtrl.setToCEDIA();

							//OSD戻し
							Invoke(showMsg);
							str_message = " >>>>\r\n";
							Invoke(logMsg, new object[]{str_message});

							//チェックパターン削除
							Program.mainCtrl.setSaxPattern(0, false);
							Invoke(showMsg);
							str_message = " >>>>\r\n";
							Invoke(logMsg, new object[]{str_message});
						}
						//ガンマ色調に無関係な場合
						else{
							// With both gamma and colour off, one step is counted, giving 1 of 1
							// (100%) for phase 0.
							cntStep++;
						}
						break;

					//--- ガンマ補正 ------------------------------------------------------
					case 1:
						// The phase-1 work runs only when gamma calibration is enabled. The skip
						// branch still advances cntStep so the progress display completes.
						if(Program.mainCtrl.swGamma){
							str_message = "\r\n\r\n >>>> Gamma Calibration \r\n";
							Invoke(logMsg, new object[]{str_message});

							cntStep = 0;

							Thread.Sleep(500);								// とても重要！ なるべく消さないように。
							// startCalib returns the number of gamma points actually used. This
							// replaces the value from doCalib_Load, so both the loop count and the
							// phase-1 denominator follow it.
							stepGamma = Program.mainCtrl.startCalib();
							Invoke(showMsg);
							str_message = " >>>>\r\n";
							Invoke(logMsg, new object[]{str_message});

							str_message = string.Format("\r\n gamma step : {0, 0:D2}\r\n", stepGamma);
							Invoke(logMsg, new object[]{str_message});

							// Runs for each RGBW_TYPE index from RED up to, but not including,
							// WHITE. Each colour gets its own header and its own run of stepGamma
							// readings.
							for(int i=(int)RGBW_TYPE.RED;i<(int)RGBW_TYPE.WHITE;i++){
							
								if(i == (int)RGBW_TYPE.RED){
									str_message = "\r\n <  Start Red  >\r\n";
								}
								else if(i == (int)RGBW_TYPE.GREEN){
									str_message = "\r\n <  Start Green  >\r\n";
								}
								else{
									str_message = "\r\n <  Start Blue  >\r\n";
								}

								Invoke(logMsg, new object[]{str_message});

								// gammaCalib(i, j) shows the pattern for colour i and point j and
								// returns the wait time that getValue uses for the reading.
								for(int j=0;j<stepGamma;j++){
									// measureText の表示を行う。（無いと NULL 参照エラーになる）  
									double sec = Program.mainCtrl.gammaCalib(i, j);
									Invoke(showMsg);

									Program.mainCtrl.getValue(sec, measureType.BACK_XYZ);

									if(Program.mainCtrl.Y_val == -1){	// 測定失敗の場合  
										Invoke(showEMsg);
									}

									if(Program.mainCtrl.X_val < 0){
										Program.mainCtrl.X_val = 0;
									}

									if(Program.mainCtrl.Y_val < 0){
										Program.mainCtrl.Y_val = 0;
									}

									if(Program.mainCtrl.Z_val < 0){
										Program.mainCtrl.Z_val = 0;
									}

									//--- 測定値が x の場合 ---
									switch(i){
										// When getValType is true, red stores X, green stores Y
										// and blue stores Z. When it is false, all three store Y.
										// Either way the value is divided by 1000 into the
										// per-colour measureVal array at point j.
										case (int)RGBW_TYPE.RED:		// Red
											if(Program.mainCtrl.getValType){
												Program.mainCtrl.measureVal_GR[j] = Program.mainCtrl.X_val / 1000;
											}
											else{
												Program.mainCtrl.measureVal_GR[j] = Program.mainCtrl.Y_val / 1000;
											}
											break;
										case (int)RGBW_TYPE.GREEN:		// Green
											if(Program.mainCtrl.getValType){
												Program.mainCtrl.measureVal_GG[j] = Program.mainCtrl.Y_val / 1000;
											}
											else{
												Program.mainCtrl.measureVal_GG[j] = Program.mainCtrl.Y_val / 1000;
											}
											break;
										case (int)RGBW_TYPE.BLUE:		// Blue
											if(Program.mainCtrl.getValType){
												Program.mainCtrl.measureVal_GB[j] = Program.mainCtrl.Z_val / 1000;
											}
											else{
												Program.mainCtrl.measureVal_GB[j] = Program.mainCtrl.Y_val / 1000;
											}
											break;
										default:
											break;
									}

									// Reads back the value just stored for colour i, so the log
									// shows exactly what later goes into makeP1Data.
									double tempVal;

									switch(i){
										case (int)RGBW_TYPE.RED:;
											tempVal = Program.mainCtrl.measureVal_GR[j];
											break;
										case (int)RGBW_TYPE.GREEN:;
											tempVal = Program.mainCtrl.measureVal_GG[j];
											break;
										case (int)RGBW_TYPE.BLUE:;
											tempVal = Program.mainCtrl.measureVal_GB[j];
											break;
										default:
											tempVal = 0;
											break;
									}

									Invoke(logGamma, new object[]{i, j, tempVal});
									cntStep++;
								}
							}
						}
						//ガンマ補正に無関係な場合
						else{
							str_message = "\r\n >>>> Skip Gamma \r\n";
							Invoke(logMsg, new object[]{str_message});
							// Adds the whole phase's worth (three colours × stepGamma) at once, so
							// the percentage jumps to its end instead of staying where it was.
							cntStep = cntStep + stepGamma * 3;
						}
						break;

					//--- 色調補正 --------------------------------------------------------
					case 2:
						if(Program.mainCtrl.swColor){
							str_message = "\r\n\r\n >>>> Color Calibration \r\n";
							Invoke(logMsg, new object[]{str_message});

							// Resets the counter for the four colour readings counted against
							// phase 2's denominator of 4.
							cntStep = 0;

							Thread.Sleep(500);								// とても重要！ なるべく消さないように。

							str_message = " >>>>\r\n";
							Invoke(logMsg, new object[]{str_message});

							// COLOR_MEASUREVAL is printed as at least two uppercase hex digits, so
							// 200 would show as 0xC8.
							str_message = string.Format("\r\n color signal level : 0x{0, 0:X2}\r\n", Program.mainCtrl.COLOR_MEASUREVAL);
							Invoke(logMsg, new object[]{str_message});

							str_message = "\r\n <  Start Color  >\r\n";
							Invoke(logMsg, new object[]{str_message});

							// Four readings, with indices 0 to 3 labelled White, Red, Green and
							// Blue by colorLogToText.
							for(int i=0;i<4;i++){
								// measureText の表示を行う。（無いと NULL 参照エラーになる）  
								double sec = Program.mainCtrl.colorCalib(i);
								Invoke(showMsg);

								Program.mainCtrl.getValue(sec, measureType.BACK_XYZ);

								if(Program.mainCtrl.Y_val == -1){	// 測定失敗の場合  
									Invoke(showEMsg);
								}

								if(Program.mainCtrl.X_val < 0){
									Program.mainCtrl.X_val = 0;
								}

								if(Program.mainCtrl.Y_val < 0){
									Program.mainCtrl.Y_val = 0;
								}

								if(Program.mainCtrl.Z_val < 0){
									Program.mainCtrl.Z_val = 0;
								}

								// The readings, divided by 1000, go into measureVal_CX, CY and CZ
								// at index i. makeM2Data uses these arrays in phase 3.
								Program.mainCtrl.measureVal_CX[i] = Program.mainCtrl.X_val / 1000;
								
								Program.mainCtrl.measureVal_CY[i] = Program.mainCtrl.Y_val / 1000;
								
								Program.mainCtrl.measureVal_CZ[i] = Program.mainCtrl.Z_val / 1000;

								Invoke(logColor, new object[]{i, Program.mainCtrl.measureVal_CX[i] ,Program.mainCtrl.measureVal_CY[i] ,Program.mainCtrl.measureVal_CZ[i]});
								cntStep++;
							}
						}
						//色調補正に無関係な場合
						else{
							str_message = "\r\n >>>> Skip Color \r\n";
							Invoke(logMsg, new object[]{str_message});
							// Adds the four readings of this phase when colour is skipped, keeping
							// phase 2's count complete.
							cntStep = cntStep + 4;
						}

						// 校正画像停止  
						Program.mainCtrl.stopCalib();
						// stopCalib runs on both branches, after the colour readings or after
						// skipping them. The showMsg check follows.
						Invoke(showMsg);

						str_message = " >>>>\r\n";
						Invoke(logMsg, new object[]{str_message});

						//画面を通常に戻す
						if( Program.mainCtrl.PJ_Type == ProjectorType.X750 ||
							Program.mainCtrl.PJ_Type == ProjectorType.X550 ||
							Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 ||
							Program.mainCtrl.PJ_Type == ProjectorType.NX9 ||
							Program.mainCtrl.PJ_Type == ProjectorType.NX7 ||
							Program.mainCtrl.PJ_Type == ProjectorType.NX5){
							// For these types the display is reset here, as soon as measuring is
							// over. resetDDR runs again, together with resetBypass, after the
							// loop.
							Program.mainCtrl.resetDDR();
						}
						break;

					//--- 校正結果の分析 --------------------------------------------------
					case 3:
						// Phase 3 computes the correction data and writes it to the projector. Its
						// denominator is GAMMA_CALC_STEP + COLOR_CALC_STEP, so both halves add
						// their step counts to this fresh counter.
						cntStep = 0;

						//--- ユーザ調整値計算 --- ここから ---
						if(Program.mainCtrl.swGamma){
							str_message = "\r\n\r\n >>>> Gamma Calculation \r\n";
							Invoke(logMsg, new object[]{str_message});

							Thread.Sleep(500);								// とても重要！ なるべく消さないように。

							str_message = "\r\n status  ";
							Invoke(logMsg, new object[]{str_message});

							for(int j=0;j<3;j++){
								// makeP1Data runs once for each of the indices 0, 1 and 2, one
								// progress step and one "**" marker each.
								Program.mainCtrl.makeP1Data(j);
								cntStep++;
								str_message = "**";
								Invoke(logMsg, new object[]{str_message});
							}

							str_message = "\r\n";
							Invoke(logMsg, new object[]{str_message});

							str_message = "\r\n\r\n >>>> Send gamma data to projector \r\n";
							Invoke(logMsg, new object[]{str_message});

							// The gamma data is sent in compatible mode: sendN_Comp first, then
							// each LUT entry, and setToCEDIA only after the last write.
							Program.mainCtrl.setToCompatible();
							Invoke(showMsg);
							Program.mainCtrl.sendN_Comp();

							str_message = " >>>>\r\n";
							Invoke(logMsg, new object[]{str_message});

							str_message = "\r\n status  ";
							Invoke(logMsg, new object[]{str_message});

							// 32 writes for each LUT index, each followed by the showMsg check and
							// one progress step. With three indices this is 96 steps, which
							// together with the three makeP1Data steps makes the 99 of
							// GAMMA_CALC_STEP.
							for(int j=(int)GammaLutIdx.GammaLut_x;j<=(int)GammaLutIdx.GammaLut_z;j++){
								for(int k=0;k<32;k++){
									Program.mainCtrl.writeEachLutToSAX(2, false, j, k);			//	指定したlutに今回のマトリックスをセットする
									Invoke(showMsg);
									cntStep++;
								}
								str_message = "**";
								Invoke(logMsg, new object[]{str_message});
							}
							str_message = "\r\n";
							Invoke(logMsg, new object[]{str_message});

							Program.mainCtrl.setToCEDIA();
							Invoke(showMsg);
							str_message = " >>>>\r\n";
							Invoke(logMsg, new object[]{str_message});
						}
						else{
							// Adds the full gamma count when gamma is off, so the colour half
							// starts from where a finished gamma half would be.
							cntStep = cntStep + GAMMA_CALC_STEP;
						}

						if(Program.mainCtrl.swColor){
							str_message = "\r\n\r\n >>>> Color Calculation \r\n";
							Invoke(logMsg, new object[]{str_message});

							Thread.Sleep(500);								// とても重要！ なるべく消さないように。

							str_message = "\r\n status  ";
							Invoke(logMsg, new object[]{str_message});

							// The order matters: M2 is built from the colour readings, two
							// matrices are read back, M0 is built, and then two matrices are
							// written. Each of the six stages adds one step, which is
							// COLOR_CALC_STEP.
							Program.mainCtrl.makeM2Data();
							cntStep++;
							str_message = "**";
							Invoke(logMsg, new object[]{str_message});

							Program.mainCtrl.readMatrixFromSAX((int)CedSAXMatrix.COLOR_PCT_CORRECT_MATRIX, true);
							Invoke(showMsg);

							cntStep++;
							str_message = "**";
							Invoke(logMsg, new object[]{str_message});

							Program.mainCtrl.readMatrixFromSAX((int)CedSAXMatrix.COLOR_PCT_MATRIX, false);
							Invoke(showMsg);

							cntStep++;
							str_message = "**";
							Invoke(logMsg, new object[]{str_message});

							Program.mainCtrl.makeM0Data();
							Invoke(showMsg);

							cntStep++;
							str_message = "**\r\n";
							Invoke(logMsg, new object[]{str_message});

							str_message = "\r\n\r\n >>>> Send color data to projector \r\n";
							Invoke(logMsg, new object[]{str_message});

							Thread.Sleep(500);								// とても重要！ なるべく消さないように。

							str_message = " >>>>\r\n";
							Invoke(logMsg, new object[]{str_message});

							str_message = "\r\n status  ";
							Invoke(logMsg, new object[]{str_message});

							// Writes the correction matrices in two stages, each checked with
							// showMsg and counted as one step.
							Program.mainCtrl.writeMatrixToSAX((int)CedSAXMatrix.COLOR_PCT_CORRECT_MATRIX, false);
							Invoke(showMsg);
							cntStep++;
							str_message = "**";
							Invoke(logMsg, new object[]{str_message});

							Program.mainCtrl.writeMatrixToSAX((int)CedSAXMatrix.COLOR_CORRECT_MATRIX, false);
							Invoke(showMsg);
							cntStep++;
							str_message = "**\r\n";
							Invoke(logMsg, new object[]{str_message});
						}
						else{
							// Adds the six colour steps when colour is off, so phase 3 still ends
							// at its full denominator.
							cntStep = cntStep + COLOR_CALC_STEP;
						}

						//--- ユーザ調整値計算 --- ここまで ---
						break;

					//--- 校正完了後のログ ------------------------------------------------
					case 4:
						str_message = "\r\n\r\n >>>> Log after calibration \r\n";
						Invoke(logMsg, new object[]{str_message});

						cntStep = 0;

						// This wait blocks only the worker. The animation thread keeps drawing,
						// and Stop can still abort the thread during the minute.
						Thread.Sleep(60000);				//　青色画像のチラつき対策

						//パターン（2D or 3D）の準備
						if(Program.mainCtrl.source_type == SourceType._2D60Hz | Program.mainCtrl.source_type == SourceType._2D24Hz |
							Program.mainCtrl.source_type == SourceType._2D4K60Hz | Program.mainCtrl.source_type == SourceType._2D4K24Hz){
							Program.mainCtrl.setSaxPattern(0, true);
						}
						else if(Program.mainCtrl.source_type == SourceType._3D24Hz){
							Program.mainCtrl.setSaxPattern(2, true);
						}
						else if(Program.mainCtrl.source_type == SourceType._3D60Hz){
							Program.mainCtrl.setSaxPattern(4, true);
						}
						else{
							Program.mainCtrl.setSaxPattern(0, false);
						}
						Invoke(showMsg);

						// Compatible に変更する  
						str_message = " >>>>\r\n";
						Invoke(logMsg, new object[]{str_message});
						Program.mainCtrl.setToCompatible();
						Invoke(showMsg);
						str_message = " >>>>\r\n";
						Invoke(logMsg, new object[]{str_message});

						// Repeats the 15-pattern measurement of phase 0, storing into log_after
						// instead of log_before so the two can be compared.
						for(int i=0;i<15;i++){
							// measureText の表示を行う。（無いと NULL 参照エラーになる）  
							double sec = Program.mainCtrl.logCalib(i);
							Invoke(showMsg);

							Program.mainCtrl.getValue(sec, measureType.BACK_XYZ);

							if(Program.mainCtrl.Y_val == -1){	// 測定失敗の場合  
								Invoke(showEMsg);
							}

							if(Program.mainCtrl.X_val < 0){
									Program.mainCtrl.X_val = 0;
							}

							if(Program.mainCtrl.Y_val < 0){
									Program.mainCtrl.Y_val = 0;
							}

							if(Program.mainCtrl.Z_val < 0){
									Program.mainCtrl.Z_val = 0;
							}

							Program.mainCtrl.log_after[(int)RGBW_TYPE.RED,i] = Program.mainCtrl.X_val / 1000;
							Program.mainCtrl.log_after[(int)RGBW_TYPE.GREEN,i] = Program.mainCtrl.Y_val / 1000;
							Program.mainCtrl.log_after[(int)RGBW_TYPE.BLUE,i] = Program.mainCtrl.Z_val / 1000;

							Invoke(logLog, new object[]{i, Program.mainCtrl.log_after[(int)RGBW_TYPE.RED,i], Program.mainCtrl.log_after[(int)RGBW_TYPE.GREEN,i], Program.mainCtrl.log_after[(int)RGBW_TYPE.BLUE,i]});
							cntStep++;
						}

						Program.mainCtrl.setToCEDIA();

						//OSD戻し
						Invoke(showMsg);
						str_message = " >>>>\r\n";
						Invoke(logMsg, new object[]{str_message});

						//チェックパターン削除
						Program.mainCtrl.setSaxPattern(0, false);
						Invoke(showMsg);
						str_message = " >>>>\r\n";
						Invoke(logMsg, new object[]{str_message});

						str_message = "\r\n\r\n finish time :";
						str_message += System.DateTime.Now.ToString(" yyyy/MM/dd  HH:mm:ss \r\n");
						Invoke(logMsg, new object[]{str_message});

						str_message = "\r\n**************************************************\r\n";
						Invoke(logMsg, new object[]{str_message});
						str_message = "                                Finish Calibration";
						Invoke(logMsg, new object[]{str_message});
						str_message = "\r\n**************************************************\r\n";
						Invoke(logMsg, new object[]{str_message});
						break;
				}

				//ステップ設定 パターンを表示してから測定開始
				status++;

			} while(status != 5);

			// With status now 5, the paint handlers fall to their defaults with a denominator of
			// 1, so setting cntStep to 1 shows 100% with no dots and all labels gray.
			cntStep = 1;
			Thread.Sleep(1000);

			if( Program.mainCtrl.PJ_Type == ProjectorType.X750 ||
				Program.mainCtrl.PJ_Type == ProjectorType.X550 ||
				Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 ||
				Program.mainCtrl.PJ_Type == ProjectorType.NX9 ||
				Program.mainCtrl.PJ_Type == ProjectorType.NX7 ||
				Program.mainCtrl.PJ_Type == ProjectorType.NX5){

				// Normalタイミングを表示して通常入力バッファに戻す。
				Program.mainCtrl.resetDDR();
				Program.mainCtrl.resetBypass();
			}
			// The form is closed through Invoke because it belongs to the UI thread. This is the
			// last thing the worker does.
			Invoke(closeForm);
		}

		#endregion

		#region 通常の校正 - ZEUS用

		/// <summary>
		/// Calibration pass for ZEUS_Z1, run on calibThread. Compared with DoCalib, it always
		/// bypasses, turns off low latency and dynamic contrast and sets the CMS calibration flag.
		/// Phase 2 repeats colour measurement and calculation for each LD current type and writes
		/// M2 to SPI ROM. Phase 3 handles only gamma.
		/// </summary>
		private void DoCalib_ZEUS()
		{
			delegateGammaLogToText    logGamma  = new delegateGammaLogToText(gammaLogToText);
			delegateColorLogToText    logColor  = new delegateColorLogToText(colorLogToText);
			delegateLogLogToText      logLog    = new delegateLogLogToText(logLogToText);
			delegateMessageToText     logMsg    = new delegateMessageToText(messageToText);
			delegateShowMessage       showMsg   = new delegateShowMessage(showMessage);
			delegateShowErrorMessage  showEMsg  = new delegateShowErrorMessage(showErrorMessage);
			delegateCloseThisForm     closeForm = new delegateCloseThisForm(closeThisForm);

			// Custom プロファイルかどうかを判定する
			bool b_ProfFlag; 
			// Same Custom1 to Custom6 check as in DoCalib: a custom profile logs " - " for Color
			// Temp and Gamma.
			if((Program.mainCtrl.osdName.colorProfile == "Custom1"))
				b_ProfFlag = true;
			else if((Program.mainCtrl.osdName.colorProfile == "Custom2"))
				b_ProfFlag = true;
			else if((Program.mainCtrl.osdName.colorProfile == "Custom3"))
				b_ProfFlag = true;
			else if((Program.mainCtrl.osdName.colorProfile == "Custom4"))
				b_ProfFlag = true;
			else if((Program.mainCtrl.osdName.colorProfile == "Custom5"))
				b_ProfFlag = true;
			else if((Program.mainCtrl.osdName.colorProfile == "Custom6"))
				b_ProfFlag = true;
			else
				b_ProfFlag = false;

			do{
				string str_message;
				// Receives the test pattern register value read in phase 0, before it is stored in
				// test_pattern_status_before.
				ushort temp; //テストパターン状態を保持

				switch(status){

					//--- 情報確認後 ------------------------------------------------------
					case 0:
						str_message = "\r\n**************************************************\r\n";
						Invoke(logMsg, new object[]{str_message});
						str_message = "                                Start Calibration";
						Invoke(logMsg, new object[]{str_message});
						str_message = "\r\n**************************************************\r\n";
						Invoke(logMsg, new object[]{str_message});

						str_message = "\r\n start time :";
						str_message += System.DateTime.Now.ToString(" yyyy/MM/dd  HH:mm:ss \r\n");
						Invoke(logMsg, new object[]{str_message});

						str_message = "\r\n  Picture Mode" + "\t: ";
						str_message += Program.mainCtrl.osdName.pictureMode;
						str_message += "\r\n  Color Profile" + "\t: ";
						str_message += Program.mainCtrl.osdName.colorProfile;
						str_message += "\r\n  Color Temp." + "\t: ";
						if(!b_ProfFlag){
							str_message += Program.mainCtrl.osdName.colorTemp;
						}
						else{
							str_message += " - ";
						}
						str_message += "\r\n  Gamma " + "\t\t: ";
						if(!b_ProfFlag){
							str_message += Program.mainCtrl.osdName.gamma;
						}
						else{
							str_message += " - ";
						}

						str_message += "\r\n\r\n  Serial No. " + "\t: ";
						str_message += Program.mainCtrl.serial_number[Program.mainCtrl.current_num];
						Invoke(logMsg, new object[]{str_message});

						// ＤＤの最終投影変換出力を校正画像出力バッファに変更する。 
						Thread.Sleep(START_WAIT_TIME);			// 画像切り替えにかかる時間待ち  
						// Unlike DoCalib, the bypass is set without a type check, because this
						// path runs only when PJ_Type is ZEUS_Z1.
						Program.mainCtrl.setBypass();

						//ゆるゆるモード切替
						if (Program.mainCtrl.adjParam.lowLatency != null && Encoding.ASCII.GetString(Program.mainCtrl.adjParam.lowLatency) == "1"){
							ll_status_before = 1;
							Program.mainCtrl.setLowLatencyStatus(0);

							System.Threading.Thread.Sleep(3000);

							// The CMD status is read 3 seconds after low latency is switched off.
							// A non-zero value is kept in cmd_status_before and the register is
							// set to 0, then restored in phase 4.
							Program.mainCtrl.getCMDStatus(out cmd_status_before);
							if(cmd_status_before != 0){			//レジスタに0以外が入っていたら0を書き込む
								Program.mainCtrl.setCMDStatus(0);
							}
						}
						System.Threading.Thread.Sleep(50);
                        // The calibration flag register is set to 1 here. Phase 4 and every abort
                        // path set it back to 0.
                        Program.mainCtrl.setCMSRegister(VP_CALIB_FLAG_ZEUS, 1, true);

                        System.Threading.Thread.Sleep(50);
                        // The current test pattern state is read so phase 4 or an abort path can
                        // write it back.
                        Program.mainCtrl.getCMSRegister(TEST_PATTERN_ZEUS, out temp);						//テストパターン状態を取得
						if(test_pattern_status_before == -1) test_pattern_status_before = temp;	// a run restarted after Stop keeps the state before

						//ダイナミックコントラスト停止
						if(-1 == Program.mainCtrl.dynamic_ctrl_status_before){			//保持が空なら退避
							int temp2;
							Program.mainCtrl.getDynamicCtrlStatus( out temp2);
							if(temp2 != 0){			//設定がダイナミックコントラストなら
								Program.mainCtrl.setDynamicCtrlStatus(0);
								Program.mainCtrl.dynamic_ctrl_status_before = temp2;
							}
						}
						//色調補正処理切替え
						Program.mainCtrl.writeCmsM2calcType(true, true);
						System.Threading.Thread.Sleep(50);

						//--- ガンマ・色調補正が必要ならば ------------------------------
						if(Program.mainCtrl.swGamma || Program.mainCtrl.swColor){
							str_message = "\r\n\r\n >>>> Log before calibration \r\n";
							Invoke(logMsg, new object[]{str_message});

							//パターン送る前にリセットしておく
							cntStep = 0;

							//OSDリセット（CED）
							if(Program.mainCtrl.OnDDAdjustPattern){
								Program.mainCtrl.setAdjustPattern(0);
								Invoke(showMsg);
							}

							//パターン（2D or 3D）の準備
							if(Program.mainCtrl.source_type == SourceType._2D60Hz | Program.mainCtrl.source_type == SourceType._2D24Hz |
								Program.mainCtrl.source_type == SourceType._2D4K60Hz | Program.mainCtrl.source_type == SourceType._2D4K24Hz){
								Program.mainCtrl.setSaxPattern(0, true);
							}
							else if(Program.mainCtrl.source_type == SourceType._3D24Hz){
								Program.mainCtrl.setSaxPattern(2, true);
							}
							else if(Program.mainCtrl.source_type == SourceType._3D60Hz){
								Program.mainCtrl.setSaxPattern(4, true);
							}
							else{
								Program.mainCtrl.setSaxPattern(0, false);
							}
							Invoke(showMsg);

							Thread.Sleep(2000);
							// Compatible に変更する  
							str_message = " >>>>\r\n";
							Invoke(logMsg, new object[]{str_message});
							Program.mainCtrl.setToCompatible();
							Invoke(showMsg);
							str_message = " >>>>\r\n\r\n";
							Invoke(logMsg, new object[]{str_message});

							// The same 15-reading before-log as in DoCalib, with an extra 200 ms
							// wait after each pattern before the sensor is read.
							for(int i=0;i<15;i++){
								// measureText の表示を行う。（無いと NULL 参照エラーになる）  
								double sec = Program.mainCtrl.logCalib(i);
								Invoke(showMsg);

								// シャッタリング対策  
								Thread.Sleep(200);
								Program.mainCtrl.getValue(sec, measureType.BACK_XYZ);

								if(Program.mainCtrl.Y_val == -1){	// 測定失敗の場合  
									Invoke(showEMsg);
								}

								if(Program.mainCtrl.X_val < 0){
									Program.mainCtrl.X_val = 0;
								}

								if(Program.mainCtrl.Y_val < 0){
									Program.mainCtrl.Y_val = 0;
								}

								if(Program.mainCtrl.Z_val < 0){
									Program.mainCtrl.Z_val = 0;
								}

								Program.mainCtrl.log_before[(int)RGBW_TYPE.RED,i]   = Program.mainCtrl.X_val / 1000;
								Program.mainCtrl.log_before[(int)RGBW_TYPE.GREEN,i] = Program.mainCtrl.Y_val / 1000;
								Program.mainCtrl.log_before[(int)RGBW_TYPE.BLUE,i]  = Program.mainCtrl.Z_val / 1000;

								Invoke(logLog, new object[]{i, Program.mainCtrl.log_before[(int)RGBW_TYPE.RED,i], Program.mainCtrl.log_before[(int)RGBW_TYPE.GREEN,i], Program.mainCtrl.log_before[(int)RGBW_TYPE.BLUE,i]});
								cntStep++;
							}

							Program.mainCtrl.setToCEDIA();

							//OSD戻し
							Invoke(showMsg);
							str_message = " >>>>\r\n";
							Invoke(logMsg, new object[]{str_message});

							//チェックパターン削除
							Program.mainCtrl.setSaxPattern(0, false);
							Invoke(showMsg);
							str_message = " >>>>\r\n";
							Invoke(logMsg, new object[]{str_message});
						}
						//ガンマ色調に無関係な場合
						else{
							cntStep++;
						}
						break;

					//--- ガンマ補正 ------------------------------------------------------
					case 1:
						// Unlike DoCalib, the header and startCalib run even when gamma is off, so
						// stepGamma is current when the skip branch adds stepGamma × 3.
						str_message = "\r\n\r\n >>>> Gamma Calibration \r\n";
						Invoke(logMsg, new object[]{str_message});

						cntStep = 0;

						Thread.Sleep(500);								// とても重要！ なるべく消さないように。
						stepGamma = Program.mainCtrl.startCalib();
						Invoke(showMsg);
						str_message = " >>>>\r\n";
						Invoke(logMsg, new object[]{str_message});

						str_message = string.Format("\r\n gamma step : {0, 0:D2}\r\n", stepGamma);
						Invoke(logMsg, new object[]{str_message});

						// Only the measurement loop depends on swGamma. startCalib has already
						// been called, and stopCalib in phase 2 ends it either way.
						if(Program.mainCtrl.swGamma){
							for(int i=(int)RGBW_TYPE.RED;i<(int)RGBW_TYPE.WHITE;i++){
							
								if(i == (int)RGBW_TYPE.RED){
									str_message = "\r\n <  Start Red  >\r\n";
								}
								else if(i == (int)RGBW_TYPE.GREEN){
									str_message = "\r\n <  Start Green  >\r\n";
								}
								else{
									str_message = "\r\n <  Start Blue  >\r\n";
								}

								Invoke(logMsg, new object[]{str_message});

								for(int j=0;j<stepGamma;j++){
									// measureText の表示を行う。（無いと NULL 参照エラーになる）  
									double sec = Program.mainCtrl.gammaCalib(i, j);
									Invoke(showMsg);

									Program.mainCtrl.getValue(sec, measureType.BACK_XYZ);

									if(Program.mainCtrl.Y_val == -1){	// 測定失敗の場合
										Invoke(showEMsg);
									}

									if(Program.mainCtrl.X_val < 0){
										Program.mainCtrl.X_val = 0;
									}

									if(Program.mainCtrl.Y_val < 0){
										Program.mainCtrl.Y_val = 0;
									}

									if(Program.mainCtrl.Z_val < 0){
										Program.mainCtrl.Z_val = 0;
									}

									//--- 測定値が x の場合 ---
									switch(i){
										case (int)RGBW_TYPE.RED:		// Red
											if(Program.mainCtrl.getValType){
												Program.mainCtrl.measureVal_GR[j] = Program.mainCtrl.X_val / 1000;
											}
											else{
												Program.mainCtrl.measureVal_GR[j] = Program.mainCtrl.Y_val / 1000;
											}
											break;
										case (int)RGBW_TYPE.GREEN:		// Green
											if(Program.mainCtrl.getValType){
												Program.mainCtrl.measureVal_GG[j] = Program.mainCtrl.Y_val / 1000;
											}
											else{
												Program.mainCtrl.measureVal_GG[j] = Program.mainCtrl.Y_val / 1000;
											}
											break;
										case (int)RGBW_TYPE.BLUE:		// Blue
											if(Program.mainCtrl.getValType){
												Program.mainCtrl.measureVal_GB[j] = Program.mainCtrl.Z_val / 1000;
											}
											else{
												Program.mainCtrl.measureVal_GB[j] = Program.mainCtrl.Y_val / 1000;
											}
											break;
										default:
											break;
									}

									double tempVal;

									switch(i){
										case (int)RGBW_TYPE.RED:;
											tempVal = Program.mainCtrl.measureVal_GR[j];
											break;
										case (int)RGBW_TYPE.GREEN:;
											tempVal = Program.mainCtrl.measureVal_GG[j];
											break;
										case (int)RGBW_TYPE.BLUE:;
											tempVal = Program.mainCtrl.measureVal_GB[j];
											break;
										default:
											tempVal = 0;
											break;
									}

									Invoke(logGamma, new object[]{i, j, tempVal});
									cntStep++;
								}
							}
						}
						//ガンマ補正に無関係な場合
						else{
							str_message = "\r\n >>>> Skip Gamma \r\n";
							Invoke(logMsg, new object[]{str_message});
							cntStep = cntStep + stepGamma * 3;
						}
						break;

					//--- 色調補正 --------------------------------------------------------
					case 2:
						str_message = "\r\n\r\n >>>> Color Calibration \r\n";
						Invoke(logMsg, new object[]{str_message});

						cntStep = 0;

						Thread.Sleep(500);								// とても重要！ なるべく消さないように。

						str_message = " >>>>\r\n";
						Invoke(logMsg, new object[]{str_message});

						str_message = string.Format("\r\n color signal level : 0x{0, 0:X2}\r\n", Program.mainCtrl.COLOR_MEASUREVAL);
						// After this, spi_m2data_reset_flag is cleared so the colour data that
						// follows is treated as backup measurement data, as the comment below
						// says.
						Invoke(logMsg, new object[]{str_message});

						// バックアップデータの測定に移行させる
						Program.mainCtrl.spi_m2data_reset_flag = false;

						if(Program.mainCtrl.swColor){
							str_message = "\r\n <  Start Color  >\r\n";
							// backupM2BankZeus runs before any LD change or reading, so the bank
							// in use is saved before measurement data replaces it.
							Invoke(logMsg, new object[]{str_message});
							//測定用バンクへの測定データ退避
							Program.mainCtrl.backupM2BankZeus();

							//レーザー出力を最大に強制する
							if(Program.mainCtrl.adjParam.lampPower != null){
								// lampPower is parsed as hexadecimal ASCII, so "A" gives 10. Text
								// that does not parse falls back to 0.
								string str1 = Encoding.ASCII.GetString(Program.mainCtrl.adjParam.lampPower);
								int convert;
								if(!Int32.TryParse(str1, System.Globalization.NumberStyles.AllowHexSpecifier, null, out convert)){
									convert = 0;
								}
								if(lamp_power_status_before == -1) lamp_power_status_before = convert;	// kept after Stop
							}
							// Forces the lamp power setting to the single ASCII character '1' for
							// the colour measurements. The call with 6 applies it; the same call
							// puts the saved value back after the loop.
							Program.mainCtrl.adjParam.lampPower = new byte[]{(byte)'1'};	
							Program.mainCtrl.setPctAdjParam(6);					// color
							
							// One pass for each LD current type from NORMAL_TYPE through
							// FIX3_TYPE. Each pass sets the current, takes four colour readings,
							// builds M2 and M0, records the LD value, writes M2 to SPI ROM, saves
							// the result and sets white-balance start values. That is ten progress
							// steps per pass.
							for(int i=(int)LDCURRENT_CHANGE_TYPE.NORMAL_TYPE;i<=(int)LDCURRENT_CHANGE_TYPE.FIX3_TYPE;i++){
								//測定条件により変更となるレーザー制御値をセットする関数
								str_message = "\r\n\r\n >>>> Change LD Current \r\n";
								Invoke(logMsg, new object[]{str_message});
								Program.mainCtrl.changeLDCurrentStep(i, true);		// 第2引数はTrue:実測 False:CMS値取扱。

								for(int j=0;j<4;j++){
									str_message = "\r\n\r\n >>>> Color Calibration \r\n";
									Invoke(logMsg, new object[]{str_message});
									// Compatible mode is set again before every colour reading
									// here, not once before the loop as in the other paths.
									Program.mainCtrl.setToCompatible();
									// measureText の表示を行う。（無いと NULL 参照エラーになる）  
									double sec = Program.mainCtrl.colorCalib(j);
									Invoke(showMsg);

									Program.mainCtrl.getValue(sec, measureType.BACK_XYZ);

									if(Program.mainCtrl.Y_val == -1){	// 測定失敗の場合
										Invoke(showEMsg);
									}

									if(Program.mainCtrl.X_val < 0){
										Program.mainCtrl.X_val = 0;
									}

									if(Program.mainCtrl.Y_val < 0){
										Program.mainCtrl.Y_val = 0;
									}

									if(Program.mainCtrl.Z_val < 0){
										Program.mainCtrl.Z_val = 0;
									}

									// measureVal_CX, CY and CZ are overwritten on every LD pass.
									// makeM2Data below therefore always uses the readings taken at
									// the current LD setting.
									Program.mainCtrl.measureVal_CX[j] = Program.mainCtrl.X_val / 1000;
									
									Program.mainCtrl.measureVal_CY[j] = Program.mainCtrl.Y_val / 1000;
									
									Program.mainCtrl.measureVal_CZ[j] = Program.mainCtrl.Z_val / 1000;

									Invoke(logColor, new object[]{j, Program.mainCtrl.measureVal_CX[j] ,Program.mainCtrl.measureVal_CY[j] ,Program.mainCtrl.measureVal_CZ[j]});
									cntStep++;
								}

								//色調補正ログで測定を行った結果値を元にM2を算出する
								str_message = "\r\n\r\n >>>> Color Calculation \r\n";
								Invoke(logMsg, new object[]{str_message});

								Thread.Sleep(500);								// とても重要！ なるべく消さないように。

								str_message = "\r\n status  ";
								Invoke(logMsg, new object[]{str_message});

								// The same six-stage calculation as phase 3 of DoCalib, with the
								// SAX matrix reads and M0 built once for each LD type.
								Program.mainCtrl.makeM2Data();
								cntStep++;
								str_message = "**";
								Invoke(logMsg, new object[]{str_message});

								Program.mainCtrl.readMatrixFromSAX((int)CedSAXMatrix.COLOR_PCT_CORRECT_MATRIX, true);

								Invoke(showMsg);

								cntStep++;
								str_message = "**";
								Invoke(logMsg, new object[]{str_message});

								Program.mainCtrl.readMatrixFromSAX((int)CedSAXMatrix.COLOR_PCT_MATRIX, false);

								Invoke(showMsg);

								cntStep++;
								str_message = "**";
								Invoke(logMsg, new object[]{str_message});

								Program.mainCtrl.makeM0Data();

								Invoke(showMsg);

								cntStep++;
								str_message = "**\r\n";
								Invoke(logMsg, new object[]{str_message});

								str_message = "\r\n\r\n >>>> Send color data to projector \r\n";
								Invoke(logMsg, new object[]{str_message});

								Thread.Sleep(500);								// とても重要！ なるべく消さないように。

								str_message = " >>>>\r\n";
								Invoke(logMsg, new object[]{str_message});

								str_message = "\r\n status  ";
								Invoke(logMsg, new object[]{str_message});

								//LD制御点に対するM2を記録
								int ld_value;
								// Each LD type maps to a fixed current value: NORMAL 1.5, FIX1
								// 2.0, FIX2 1.2 and FIX3 0.9. The converted value goes into
								// adjParam.ldCurrent before writeM2ToSPIROM, so M2 is recorded
								// against that control point.
								if(i == (int)LDCURRENT_CHANGE_TYPE.NORMAL_TYPE){		// 通常制御点
									Program.mainCtrl.convertLDCurrentValue(1.5, out ld_value);
								}
								else if(i == (int)LDCURRENT_CHANGE_TYPE.FIX1_TYPE){	// 固定制御点１
									Program.mainCtrl.convertLDCurrentValue(2.0, out ld_value);
								}
								else if(i == (int)LDCURRENT_CHANGE_TYPE.FIX2_TYPE){	// 固定制御点２
									Program.mainCtrl.convertLDCurrentValue(1.2, out ld_value);
								}
								else {												// 固定制御点３
									Program.mainCtrl.convertLDCurrentValue(0.9, out ld_value);
								}
								Program.mainCtrl.adjParam.ldCurrent = ld_value;
								Program.mainCtrl.writeM2ToSPIROM();

								// Keeps this LD type's M2 result under index i.
								Program.mainCtrl.saveM2DataResult(i);			//結果を保持する

								cntStep++;
								str_message = "**";
								Invoke(logMsg, new object[]{str_message});

								//色調補正切替え前に ライン転送の状態を取得
								int temp_val1, temp_val2, temp_val3, temp_hold;
								// Reads three values from the colour sensor status at index 0.
								// They become the red, green and blue white-balance start values
								// below.
								Program.mainCtrl.getColorSensorStatus(0, out temp_val1, out temp_val2, out temp_val3);

								//取得値をレジスタの再設定値に反映させる。
								if(i == (int)LDCURRENT_CHANGE_TYPE.NORMAL_TYPE)			// 通常制御点
									temp_hold = (int)LDCURRENT_CHANGE_TYPE.FIX1_TYPE;
								else if(i == (int)LDCURRENT_CHANGE_TYPE.FIX1_TYPE)	   	// 固定制御点１
									temp_hold = (int)LDCURRENT_CHANGE_TYPE.NORMAL_TYPE;
								else if(i == (int)LDCURRENT_CHANGE_TYPE.FIX2_TYPE)	   	// 固定制御点２
									temp_hold = (int)LDCURRENT_CHANGE_TYPE.FIX2_TYPE;
								else												   	// 固定制御点３
									temp_hold = (int)LDCURRENT_CHANGE_TYPE.FIX3_TYPE;
								// temp_hold maps NORMAL to FIX1 and FIX1 to NORMAL, while FIX2 and
								// FIX3 map to themselves. The three sensor values are written for
								// RED, GREEN and BLUE in that order, counted as one progress step.
								Program.mainCtrl.setWhiteBalanceInitialValue(0, temp_hold, (int)RGBW_TYPE.RED, temp_val1);
								str_message = "**";
								Invoke(logMsg, new object[]{str_message});

								Program.mainCtrl.setWhiteBalanceInitialValue(0, temp_hold, (int)RGBW_TYPE.GREEN, temp_val2);
								str_message = "**";
								Invoke(logMsg, new object[]{str_message});

								Program.mainCtrl.setWhiteBalanceInitialValue(0, temp_hold, (int)RGBW_TYPE.BLUE, temp_val3);
								cntStep++;
								str_message = "**\r\n";
								Invoke(logMsg, new object[]{str_message});
							}
							str_message = "\r\n\r\n >>>> Change LD Current \r\n";
							Invoke(logMsg, new object[]{str_message});
							//通常制御に強制復帰。
							Program.mainCtrl.changeLDCurrentStep((int)LDCURRENT_CHANGE_TYPE.RETURN_NORMAL, true);   // 第2引数はTrue:実測 False:CMS値取扱。
							// After the LD current is forced back to normal control, reloadCMSData
							// is called before the lamp power is restored.
							Program.mainCtrl.reloadCMSData();


							// Puts the saved lamp power back as one hex digit, so 10 becomes "A",
							// and resets the marker to -1. The abort paths then see nothing left
							// to restore.
							if(lamp_power_status_before != -1){
								string str;
								byte[] bdata = new byte[1];	
								str = string.Format("{0,0:X1}", lamp_power_status_before);
								Program.mainCtrl.adjParam.lampPower = Encoding.ASCII.GetBytes(str);	
								Program.mainCtrl.setPctAdjParam(6);						// color
								lamp_power_status_before = -1;
							}
						
						}
						//色調補正に無関係な場合
						else{
							str_message = "\r\n >>>> Skip Color \r\n";
							Invoke(logMsg, new object[]{str_message});
							// These two additions make 40, the ZEUS_Z1 phase-2 denominator: four
							// readings plus six calculation steps for each of four LD types.
							cntStep = cntStep + 4 * 4;		//通常測定の4倍処理を実施するステータス(4タイプ分)
							cntStep = cntStep + 6 * 4;		//色調補正の処理ステップ分加算(4タイプ分)
						}

						// 校正画像停止  
						Program.mainCtrl.stopCalib();
						Invoke(showMsg);

						// After stopCalib, resetDDR returns the screen to normal here; resetBypass
						// waits until the loop has finished.
						str_message = " >>>>\r\n";
						Invoke(logMsg, new object[]{str_message});

						//画面を通常に戻す
						Program.mainCtrl.resetDDR();
						break;

					//--- 校正結果の分析 --------------------------------------------------
					case 3:
						// Only gamma is computed and written here, because on ZEUS_Z1 the colour
						// data was written in phase 2. This is why progress_Paint uses 99 for this
						// phase.
						cntStep = 0;

						//--- ユーザ調整値計算 --- ここから ---
						if(Program.mainCtrl.swGamma){
							str_message = "\r\n\r\n >>>> Gamma Calculation \r\n";
							Invoke(logMsg, new object[]{str_message});

							Thread.Sleep(500);								// とても重要！ なるべく消さないように。

							str_message = "\r\n status  ";
							Invoke(logMsg, new object[]{str_message});

							for(int j=0;j<3;j++){
								Program.mainCtrl.makeP1Data(j);
								cntStep++;
								str_message = "**";
								Invoke(logMsg, new object[]{str_message});
							}

							str_message = "\r\n";
							Invoke(logMsg, new object[]{str_message});

							str_message = "\r\n\r\n >>>> Send gamma data to projector \r\n";
							Invoke(logMsg, new object[]{str_message});


							Program.mainCtrl.setToCompatible();
							Invoke(showMsg);
							Program.mainCtrl.sendN_Comp();

							str_message = " >>>>\r\n";
							Invoke(logMsg, new object[]{str_message});

							str_message = "\r\n status  ";
							Invoke(logMsg, new object[]{str_message});

							for(int j=(int)GammaLutIdx.GammaLut_x;j<=(int)GammaLutIdx.GammaLut_z;j++){
								for(int k=0;k<32;k++){
									Program.mainCtrl.writeEachLutToSAX(2, false, j, k);			//	指定したlutに今回のマトリックスをセットする
									Invoke(showMsg);
									// A 20 ms pause after each LUT write, not present in DoCalib,
									// slows the 96 writes by about 2 seconds.
									Thread.Sleep(20);
									cntStep++;
								}
								str_message = "**";
								Invoke(logMsg, new object[]{str_message});
							}
							str_message = "\r\n";
							Invoke(logMsg, new object[]{str_message});

							Program.mainCtrl.setToCEDIA();
							Invoke(showMsg);
							str_message = " >>>>\r\n";
							Invoke(logMsg, new object[]{str_message});
						}
						else{
							cntStep = cntStep + GAMMA_CALC_STEP;
						}
						break;

					//--- 校正完了後のログ ------------------------------------------------
					case 4:
						str_message = "\r\n\r\n >>>> Log after calibration \r\n";
						Invoke(logMsg, new object[]{str_message});

						cntStep = 0;

						// Only 500 ms here, against the 60 seconds DoCalib waits before the
						// after-log.
						Thread.Sleep(500);				//　青色画像のチラつき対策

						//パターン（2D or 3D）の準備
						if(Program.mainCtrl.source_type == SourceType._2D60Hz | Program.mainCtrl.source_type == SourceType._2D24Hz |
							Program.mainCtrl.source_type == SourceType._2D4K60Hz | Program.mainCtrl.source_type == SourceType._2D4K24Hz){
							Program.mainCtrl.setSaxPattern(0, true);
						}
						else if(Program.mainCtrl.source_type == SourceType._3D24Hz){
							Program.mainCtrl.setSaxPattern(2, true);
						}
						else if(Program.mainCtrl.source_type == SourceType._3D60Hz){
							Program.mainCtrl.setSaxPattern(4, true);
						}
						else{
							Program.mainCtrl.setSaxPattern(0, false);
						}
						Invoke(showMsg);

						Thread.Sleep(2000);
						// Compatible に変更する  
						str_message = " >>>>\r\n";
						Invoke(logMsg, new object[]{str_message});
						Program.mainCtrl.setToCompatible();
						Invoke(showMsg);
						str_message = " >>>>\r\n";
						Invoke(logMsg, new object[]{str_message});

						for(int i=0;i<15;i++){
							// measureText の表示を行う。（無いと NULL 参照エラーになる）  
							double sec = Program.mainCtrl.logCalib(i);
							Invoke(showMsg);

							// シャッタリング対策  
							Thread.Sleep(200);
							Program.mainCtrl.getValue(sec, measureType.BACK_XYZ);

							if(Program.mainCtrl.Y_val == -1){	// 測定失敗の場合  
								Invoke(showEMsg);
							}

							if(Program.mainCtrl.X_val < 0){
									Program.mainCtrl.X_val = 0;
							}

							if(Program.mainCtrl.Y_val < 0){
									Program.mainCtrl.Y_val = 0;
							}

							if(Program.mainCtrl.Z_val < 0){
									Program.mainCtrl.Z_val = 0;
							}

							Program.mainCtrl.log_after[(int)RGBW_TYPE.RED,i] = Program.mainCtrl.X_val / 1000;
							Program.mainCtrl.log_after[(int)RGBW_TYPE.GREEN,i] = Program.mainCtrl.Y_val / 1000;
							Program.mainCtrl.log_after[(int)RGBW_TYPE.BLUE,i] = Program.mainCtrl.Z_val / 1000;

							Invoke(logLog, new object[]{i, Program.mainCtrl.log_after[(int)RGBW_TYPE.RED,i], Program.mainCtrl.log_after[(int)RGBW_TYPE.GREEN,i], Program.mainCtrl.log_after[(int)RGBW_TYPE.BLUE,i]});
							cntStep++;
						}

						Program.mainCtrl.setToCEDIA();

						//OSD戻し
						Invoke(showMsg);
						str_message = " >>>>\r\n";
						Invoke(logMsg, new object[]{str_message});

						//チェックパターン削除
						Program.mainCtrl.setSaxPattern(0, false);
						//ZEUS特有設定解除
						Program.mainCtrl.setCMSRegister(VP_CALIB_FLAG_ZEUS, 0, true);							//色調補正バンクへ切り替え
						// Writes back the test pattern state captured in phase 0 and resets the
						// marker to -1, so a later run captures a fresh value.
						if(test_pattern_status_before != -1){
							Program.mainCtrl.setCMSRegister(TEST_PATTERN_ZEUS, (ushort)test_pattern_status_before, true);
							test_pattern_status_before = -1;
						}
						// Restores dynamic contrast only if phase 0 turned it off, then resets the
						// shared marker to -1.
						if(Program.mainCtrl.dynamic_ctrl_status_before != -1){
							Program.mainCtrl.setDynamicCtrlStatus(Program.mainCtrl.dynamic_ctrl_status_before);	//ダイナミックコントラストを戻す	
							Program.mainCtrl.dynamic_ctrl_status_before = -1;
						}
						//設定解除
						Program.mainCtrl.writeCmsM2calcType(false, true);
						// A short pause after the CMS calculation setting is put back, before the
						// CMD status is restored.
						System.Threading.Thread.Sleep(50);

						// The CMD status is restored before the one-second wait and low latency
						// after it. The reverse of the phase-0 order.
						if(cmd_status_before != 0){						//保持値が使用中なら元に戻す
							Program.mainCtrl.setCMDStatus(cmd_status_before);
							cmd_status_before = 0;
						}

						//リモコン制御を受け付けるように一定時間待つ。
						Thread.Sleep(1000);
						if(ll_status_before != 0){							//保持値が使用中なら元に戻す
							Program.mainCtrl.setLowLatencyStatus(ll_status_before);
							ll_status_before = 0;
						}
						
						Invoke(showMsg);
						str_message = " >>>>\r\n";
						Invoke(logMsg, new object[]{str_message});

						str_message = "\r\n\r\n finish time :";
						str_message += System.DateTime.Now.ToString(" yyyy/MM/dd  HH:mm:ss \r\n");
						Invoke(logMsg, new object[]{str_message});

						str_message = "\r\n**************************************************\r\n";
						Invoke(logMsg, new object[]{str_message});
						str_message = "                                Finish Calibration";
						Invoke(logMsg, new object[]{str_message});
						str_message = "\r\n**************************************************\r\n";
						Invoke(logMsg, new object[]{str_message});
						break;
				}

				//ステップ設定 パターンを表示してから測定開始
				status++;

			} while(status != 5);

			cntStep = 1;
			Thread.Sleep(1000);

			// Normalタイミングを表示して通常入力バッファに戻す。
			Program.mainCtrl.resetDDR();
			// For ZEUS_Z1 the bypass set in phase 0 is always undone here, without the type check
			// DoCalib uses.
			Program.mainCtrl.resetBypass();
			Invoke(closeForm);
		}

		#endregion

		#region 通常の校正 - LEOCI用

		/// <summary>
		/// Calibration pass for NX9, NX7 and NX5, run on calibThread. It follows DoCalib's phases
		/// but adds the CMS flag and low-latency handling of the ZEUS path. It also scales some
		/// readings by 4, may open the lens aperture fully for colour, and skips failure dialogs
		/// for the version OkVersionKai reports.
		/// </summary>
		private void DoCalib_LEOCI()
		{
			delegateGammaLogToText logGamma = new delegateGammaLogToText(gammaLogToText);
			delegateColorLogToText logColor = new delegateColorLogToText(colorLogToText);
			delegateLogLogToText logLog = new delegateLogLogToText(logLogToText);
			delegateMessageToText logMsg = new delegateMessageToText(messageToText);
			delegateShowMessage showMsg = new delegateShowMessage(showMessage);
			delegateShowErrorMessage showEMsg = new delegateShowErrorMessage(showErrorMessage);
			delegateCloseThisForm closeForm = new delegateCloseThisForm(closeThisForm);

			//カイバージョン判定、確認
			bool b_Kai_Version_Flag = Program.mainCtrl.OkVersionKai;

			//NX9の校正プロファイルはずらさない
			bool ChangeFlag;
			// For ZEUS_Z1 and the NX types, ChangeFlag stays false whatever the profile, so Color
			// Temp and Gamma are always logged. Other types show " - " for Custom1 to Custom6 as
			// in DoCalib.
			if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 ||
				Program.mainCtrl.PJ_Type == ProjectorType.NX9 ||
				Program.mainCtrl.PJ_Type == ProjectorType.NX7 ||
				Program.mainCtrl.PJ_Type == ProjectorType.NX5)
				ChangeFlag = false;
			else if ((Program.mainCtrl.osdName.colorProfile == "Custom1"))
				ChangeFlag = true;
			else if ((Program.mainCtrl.osdName.colorProfile == "Custom2"))
				ChangeFlag = true;
			else if ((Program.mainCtrl.osdName.colorProfile == "Custom3"))
				ChangeFlag = true;
			else if ((Program.mainCtrl.osdName.colorProfile == "Custom4"))
				ChangeFlag = true;
			else if ((Program.mainCtrl.osdName.colorProfile == "Custom5"))
				ChangeFlag = true;
			else if ((Program.mainCtrl.osdName.colorProfile == "Custom6"))
				ChangeFlag = true;
			else
				ChangeFlag = false;

			do
			{
				string str_message;
				ushort temp; //テストパターン状態を保持

				switch (status)
				{

					//--- 情報確認後 ------------------------------------------------------
					case 0:
						str_message = "\r\n**************************************************\r\n";
						Invoke(logMsg, new object[] { str_message });
						str_message = "                                Start Calibration";
						Invoke(logMsg, new object[] { str_message });
						str_message = "\r\n**************************************************\r\n";
						Invoke(logMsg, new object[] { str_message });

						str_message = "\r\n start time :";
						str_message += System.DateTime.Now.ToString(" yyyy/MM/dd  HH:mm:ss \r\n");
						Invoke(logMsg, new object[] { str_message });

						str_message = "\r\n  Picture Mode" + "\t\t: ";
						str_message += Program.mainCtrl.osdName.pictureMode;
						str_message += "\r\n  Color Profile" + "\t\t: ";
						str_message += Program.mainCtrl.osdName.colorProfile;
						str_message += "\r\n  Color Temp." + "\t\t: ";
						if (!ChangeFlag)
						{
							str_message += Program.mainCtrl.osdName.colorTemp;
						}
						else
						{
							str_message += " - ";
						}
						str_message += "\r\n  Gamma " + "\t\t\t: ";
						if (!ChangeFlag)
						{
							str_message += Program.mainCtrl.osdName.gamma;
						}
						else
						{
							str_message += " - ";
						}
						// Adds the gamma calibration result from the OSD names to the header,
						// which the other two paths do not log.
						str_message += "\r\n  Gamma Calib. Result" + "\t: ";
						str_message += Program.mainCtrl.osdName.gammaCalibResult;

						str_message += "\r\n\r\n  Serial No. " + "\t\t: ";
						str_message += Program.mainCtrl.serial_number[Program.mainCtrl.current_num];
						Invoke(logMsg, new object[] { str_message });

						if (Program.mainCtrl.PJ_Type == ProjectorType.X750 ||
							Program.mainCtrl.PJ_Type == ProjectorType.X550 ||
							Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 ||
							Program.mainCtrl.PJ_Type == ProjectorType.NX9 ||
							Program.mainCtrl.PJ_Type == ProjectorType.NX7 ||
							Program.mainCtrl.PJ_Type == ProjectorType.NX5)
						{
							// ＤＤの最終投影変換出力を校正画像出力バッファに変更する。 
							Thread.Sleep(START_WAIT_TIME);          // 画像切り替えにかかる時間待ち  
							Program.mainCtrl.setBypass();
						}

						System.Threading.Thread.Sleep(50);
						// Sets the same calibration flag register as the ZEUS path. Phase 4 and
						// the abort paths set it back to 0.
						Program.mainCtrl.setCMSRegister(VP_CALIB_FLAG_ZEUS, 1, true);

						System.Threading.Thread.Sleep(50);
						//テストパターン状態を取得
						Program.mainCtrl.getCMSRegister(TEST_PATTERN_ZEUS, out temp);	
						// The test pattern state is saved only when the marker is -1, so the value
						// captured on the first attempt is kept across Stop and restart.
						if(test_pattern_status_before == -1) test_pattern_status_before = temp;	// a run restarted after Stop keeps the state before

						//NX9対応
						if (Program.mainCtrl.PJ_Type == ProjectorType.NX9 ||
							Program.mainCtrl.PJ_Type == ProjectorType.NX7 ||
							Program.mainCtrl.PJ_Type == ProjectorType.NX5)
						{
							//バージョン判定
							if (Program.mainCtrl.OkVersionKai == false)									// ⅰ版対応
							{
								// Only for NX9/NX7/NX5 when OkVersionKai is false. BackAutoTrans
								// in phase 4 and in the abort paths undoes it.
								Program.mainCtrl.NotAutoTrans();											// レジスタ設定を変更する。
							}
						}

						//色調補正処理切替え
						Program.mainCtrl.writeCmsM2calcType(true, true);
						System.Threading.Thread.Sleep(50);

						//低遅延設定を通常へ切り替える
						if(Program.mainCtrl.adjParam.lowLatency != null && Encoding.ASCII.GetString(Program.mainCtrl.adjParam.lowLatency) == "1"){
							ll_status_before = 1;
							Program.mainCtrl.setLowLatencyStatus(0);

							//再起動待ち
							System.Threading.Thread.Sleep(3000);

							Program.mainCtrl.getCMDStatus(out cmd_status_before);
							if(cmd_status_before != 0){			//レジスタに0以外が入っていたら0を書き込む。
								Program.mainCtrl.setCMDStatus(0);
							}
						}

						//--- ガンマ・色調補正が必要ならば ------------------------------
						if (Program.mainCtrl.swGamma || Program.mainCtrl.swColor)
						{
							str_message = "\r\n\r\n >>>> Log before calibration \r\n";
							Invoke(logMsg, new object[] { str_message });

							//パターン送る前にリセットしておく
							cntStep = 0;

							//OSDリセット（CED）
							if (Program.mainCtrl.OnDDAdjustPattern)
							{
								Program.mainCtrl.setAdjustPattern(0);
								Invoke(showMsg);
							}

							//パターン（2D or 3D）の準備
							if (Program.mainCtrl.source_type == SourceType._2D60Hz | Program.mainCtrl.source_type == SourceType._2D24Hz |
								Program.mainCtrl.source_type == SourceType._2D4K60Hz | Program.mainCtrl.source_type == SourceType._2D4K24Hz)
							{
								Program.mainCtrl.setSaxPattern(0, true);
							}
							else if (Program.mainCtrl.source_type == SourceType._3D24Hz)
							{
								Program.mainCtrl.setSaxPattern(2, true);
							}
							else if (Program.mainCtrl.source_type == SourceType._3D60Hz)
							{
								Program.mainCtrl.setSaxPattern(4, true);
							}
							else
							{
								Program.mainCtrl.setSaxPattern(0, false);
							}
							Invoke(showMsg);

							Thread.Sleep(2000);
							// Compatible に変更する  
							str_message = " >>>>\r\n";
							Invoke(logMsg, new object[] { str_message });
							Program.mainCtrl.setToCompatible();
							Invoke(showMsg);
							str_message = " >>>>\r\n\r\n";
							Invoke(logMsg, new object[] { str_message });

							for (int i = 0; i < 15; i++)
							{
								// measureText の表示を行う。（無いと NULL 参照エラーになる）  
								double sec = Program.mainCtrl.logCalib(i);
								Invoke(showMsg);

								// シャッタリング対策  
								Thread.Sleep(200);

								Program.mainCtrl.getValue(sec, measureType.BACK_XYZ);

								// When OkVersionKai is true, only a failure on the first pattern
								// (i == 0) raises the error dialog. Later failures are simply
								// clamped to 0 and logged.
								if (b_Kai_Version_Flag)
								{
									if (i == 0 && Program.mainCtrl.Y_val == -1)
									{   // 測定失敗の場合  
										Invoke(showEMsg);
									}
								}
								else if (Program.mainCtrl.Y_val == -1)
								{   // 測定失敗の場合  
									Invoke(showEMsg);
								}

								if (Program.mainCtrl.X_val < 0)
								{
									Program.mainCtrl.X_val = 0;
								}

								if (Program.mainCtrl.Y_val < 0)
								{
									Program.mainCtrl.Y_val = 0;
								}

								if (Program.mainCtrl.Z_val < 0)
								{
									Program.mainCtrl.Z_val = 0;
								}

								// The before-log values are divided by 1000 and multiplied by 4,
								// so a Y_val of 12500 is stored as 50.0.
								Program.mainCtrl.log_before[(int)RGBW_TYPE.RED, i] = Program.mainCtrl.X_val / 1000 * 4;			//ピーク輝度調整
								Program.mainCtrl.log_before[(int)RGBW_TYPE.GREEN, i] = Program.mainCtrl.Y_val / 1000 * 4;
								Program.mainCtrl.log_before[(int)RGBW_TYPE.BLUE, i] = Program.mainCtrl.Z_val / 1000 * 4;

								Invoke(logLog, new object[] { i, Program.mainCtrl.log_before[(int)RGBW_TYPE.RED, i], Program.mainCtrl.log_before[(int)RGBW_TYPE.GREEN, i], Program.mainCtrl.log_before[(int)RGBW_TYPE.BLUE, i] });
								cntStep++;
							}
							Program.mainCtrl.setToCEDIA();
							//OSD戻し
							Invoke(showMsg);
							str_message = " >>>>\r\n";
							Invoke(logMsg, new object[] { str_message });

							//コンペに戻す
							Program.mainCtrl.setToCompatible();
							//チェックパターン削除
							Program.mainCtrl.setSaxPatternLevel(0, 0, 0);
							// Still in compatible mode, the pattern level is set to 0, 0, 0 before
							// the pattern is turned off.
							Program.mainCtrl.setSaxPattern(0, false);

							Invoke(showMsg);
							str_message = " >>>>\r\n";
							Invoke(logMsg, new object[] { str_message });
						}
						//ガンマ色調に無関係な場合
						else
						{
							cntStep++;
						}
						break;

					//--- ガンマ補正 ------------------------------------------------------
					case 1:
						str_message = "\r\n\r\n >>>> Gamma Calibration \r\n";
						Invoke(logMsg, new object[] { str_message });

						cntStep = 0;

						System.Threading.Thread.Sleep(500);                                     // とても重要！ なるべく消さないように。

						stepGamma = Program.mainCtrl.startCalib();
						Invoke(showMsg);
						str_message = " >>>>\r\n";
						Invoke(logMsg, new object[] { str_message });
						str_message = string.Format("\r\n gamma step : {0, 0:D2}\r\n", stepGamma);
						Invoke(logMsg, new object[] { str_message });

						// As in the ZEUS path, startCalib has already run, so the skip branch can
						// add the current stepGamma × 3.
						if (Program.mainCtrl.swGamma)
						{
							for (int i = (int)RGBW_TYPE.RED; i < (int)RGBW_TYPE.WHITE; i++)
							{
								if (i == (int)RGBW_TYPE.RED)
								{
									str_message = "\r\n <  Start Red  >\r\n";
								}
								else if (i == (int)RGBW_TYPE.GREEN)
								{
									str_message = "\r\n <  Start Green  >\r\n";
								}
								else
								{
									str_message = "\r\n <  Start Blue  >\r\n";
								}

								Invoke(logMsg, new object[] { str_message });

								for (int j = 0; j < stepGamma; j++)
								{
									// measureText の表示を行う。（無いと NULL 参照エラーになる）  
									double sec = Program.mainCtrl.gammaCalib(i, j);
									Invoke(showMsg);

									// シャッタリング対策  
									Thread.Sleep(MEASURE_WAIT_TIME);

									Program.mainCtrl.getValue(sec, measureType.BACK_XYZ);

									// For the OkVersionKai version no reading in this phase raises
									// the dialog; a -1 reading just becomes 0.
									if (!b_Kai_Version_Flag && Program.mainCtrl.Y_val == -1)			//ⅰ版以外で、校正値が入らない場合は、エラー表示
									{ // 測定失敗の場合  
										Invoke(showEMsg);
									}

									if (Program.mainCtrl.X_val < 0)
									{
										Program.mainCtrl.X_val = 0;
									}

									if (Program.mainCtrl.Y_val < 0)
									{
										Program.mainCtrl.Y_val = 0;
									}

									if (Program.mainCtrl.Z_val < 0)
									{
										Program.mainCtrl.Z_val = 0;
									}

									//--- 測定値が x の場合 ---
									switch (i)
									{
										case (int)RGBW_TYPE.RED:        // Red
											if (Program.mainCtrl.getValType)
											{
												Program.mainCtrl.measureVal_GR[j] = Program.mainCtrl.X_val / 1000;
											}
											else
											{
												Program.mainCtrl.measureVal_GR[j] = Program.mainCtrl.Y_val / 1000;
											}
											// Gamma readings are scaled by 4 after the divide by
											// 1000, the same factor applied to the before-log,
											// before they are stored and logged.
											Program.mainCtrl.measureVal_GR[j] = Program.mainCtrl.measureVal_GR[j] * 4;
											break;
										case (int)RGBW_TYPE.GREEN:      // Green
											if (Program.mainCtrl.getValType)
											{
												Program.mainCtrl.measureVal_GG[j] = Program.mainCtrl.Y_val / 1000;
											}
											else
											{
												Program.mainCtrl.measureVal_GG[j] = Program.mainCtrl.Y_val / 1000;
											}
											Program.mainCtrl.measureVal_GG[j] = Program.mainCtrl.measureVal_GG[j] * 4;
											break;
										case (int)RGBW_TYPE.BLUE:       // Blue
											if (Program.mainCtrl.getValType)
											{
												Program.mainCtrl.measureVal_GB[j] = Program.mainCtrl.Z_val / 1000;
											}
											else
											{
												Program.mainCtrl.measureVal_GB[j] = Program.mainCtrl.Y_val / 1000;
											}
											Program.mainCtrl.measureVal_GB[j] = Program.mainCtrl.measureVal_GB[j] * 4;
											break;
										default:
											break;
									}

									double tempVal;

									switch (i)
									{
										case (int)RGBW_TYPE.RED:
											tempVal = Program.mainCtrl.measureVal_GR[j];
											break;
										case (int)RGBW_TYPE.GREEN:
											tempVal = Program.mainCtrl.measureVal_GG[j];
											break;
										case (int)RGBW_TYPE.BLUE:
											tempVal = Program.mainCtrl.measureVal_GB[j];
											break;
										default:
											tempVal = 0;
											break;
									}

									Invoke(logGamma, new object[] { i, j, tempVal });
									cntStep++;
								}
							}
						}
						//ガンマ補正に無関係な場合
						else
						{
							str_message = "\r\n >>>> Skip Gamma \r\n";
							Invoke(logMsg, new object[] { str_message });
							cntStep = cntStep + stepGamma * 3;
						}
						break;

					//--- 色調補正 --------------------------------------------------------
					case 2:
						str_message = "\r\n\r\n >>>> Color Calibration \r\n";
						Invoke(logMsg, new object[] { str_message });

						cntStep = 0;

						Thread.Sleep(500);								// とても重要！ なるべく消さないように。

						str_message = " >>>>\r\n";
						Invoke(logMsg, new object[] { str_message });

						str_message = string.Format("\r\n color signal level : 0x{0, 0:X2}\r\n", Program.mainCtrl.COLOR_MEASUREVAL);
						Invoke(logMsg, new object[] { str_message });

						if (Program.mainCtrl.swColor)
						{
							str_message = "\r\n <  Start Color  >\r\n";
							Invoke(logMsg, new object[] { str_message });

							// The aperture is opened only when OkVersionKai is true and the first
							// byte of gammaCalibResult equals 49.
							if (Program.mainCtrl.OkVersionKai == true && Program.mainCtrl.adjParam.gammaCalibResult[0]==49)				//ⅰ版なお且つ色純度補正ONの場合は事前に絞りを全開にする
							{
								if (Program.mainCtrl.adjParam.lensAperture != null)
								{
									str_message = " Lens Aperture => 0 \r\n";
									Invoke(logMsg, new object[] { str_message });
									// The update is skipped only when both of the first two
									// bytes are already '0'.
									if (Program.mainCtrl.adjParam.lensAperture[0] != 48 || Program.mainCtrl.adjParam.lensAperture[1] != 48)	//全開状態でなければ全開状態に更新する
									{
										// The current aperture array is kept in aperture_before
										// and replaced with four '0' bytes. The abort paths for NX
										// types write the saved array back and set aperture_before
										// to null.
										Program.mainCtrl.aperture_before = Program.mainCtrl.adjParam.lensAperture;				//設定値を退避しておく
										byte[] bdata = new byte[4];
										bdata[0] = 48;
										bdata[1] = 48;
										bdata[2] = 48;
										bdata[3] = 48;
										Program.mainCtrl.adjParam.lensAperture = bdata;
										Program.mainCtrl.setPctAdjParam(5);
									}
								}
							}

							for (int i = 0; i < 4; i++)
							{
								// measureText の表示を行う。（無いと NULL 参照エラーになる）  
								double sec = Program.mainCtrl.colorCalib(i);
								Invoke(showMsg);

								// シャッタリング対策  
								Thread.Sleep(MEASURE_WAIT_TIME);

								Program.mainCtrl.getValue(sec, measureType.BACK_XYZ);

								// Colour readings are stored divided by 1000 without the factor of
								// 4, and a failure here raises the dialog only when OkVersionKai
								// is false.
								if (!b_Kai_Version_Flag && Program.mainCtrl.Y_val == -1)		//ⅰ版以外で、校正値が入らない場合は、エラー表示
								{ // 測定失敗の場合  
									Invoke(showEMsg);
								}

								if (Program.mainCtrl.X_val < 0)
								{
									Program.mainCtrl.X_val = 0;
								}

								if (Program.mainCtrl.Y_val < 0)
								{
									Program.mainCtrl.Y_val = 0;
								}

								if (Program.mainCtrl.Z_val < 0)
								{
									Program.mainCtrl.Z_val = 0;
								}

								Program.mainCtrl.measureVal_CX[i] = Program.mainCtrl.X_val / 1000;

								Program.mainCtrl.measureVal_CY[i] = Program.mainCtrl.Y_val / 1000;

								Program.mainCtrl.measureVal_CZ[i] = Program.mainCtrl.Z_val / 1000;

								Invoke(logColor, new object[] { i, Program.mainCtrl.measureVal_CX[i], Program.mainCtrl.measureVal_CY[i], Program.mainCtrl.measureVal_CZ[i] });
								cntStep++;
							}
						}
						//色調補正に無関係な場合
						else
						{
							str_message = "\r\n >>>> Skip Color \r\n";
							Invoke(logMsg, new object[] { str_message });
							cntStep = cntStep + 4;
						}

						// 校正画像停止  
						Program.mainCtrl.stopCalib();
						Invoke(showMsg);

						str_message = " >>>>\r\n";
						Invoke(logMsg, new object[] { str_message });

						// For these types the display is reset right after stopCalib; resetDDR
						// runs again with resetBypass once the loop ends.
						if (Program.mainCtrl.PJ_Type == ProjectorType.X750 ||
							Program.mainCtrl.PJ_Type == ProjectorType.X550 ||
							Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 ||
							Program.mainCtrl.PJ_Type == ProjectorType.NX9 ||
							Program.mainCtrl.PJ_Type == ProjectorType.NX7 ||
							Program.mainCtrl.PJ_Type == ProjectorType.NX5)
						{
							//画面を通常に戻す
							Program.mainCtrl.resetDDR();
						}

						break;

					//--- 校正結果の分析 --------------------------------------------------
					case 3:
						cntStep = 0;

						//--- ユーザ調整値計算 --- ここから ---
						if (Program.mainCtrl.swGamma)
						{
							str_message = "\r\n\r\n >>>> Gamma Calculation \r\n";
							Invoke(logMsg, new object[] { str_message });

							Thread.Sleep(500);                                  // とても重要！ なるべく消さないように。

							str_message = "\r\n status  ";
							Invoke(logMsg, new object[] { str_message });

							for (int j = 0; j < 3; j++)
							{
								Program.mainCtrl.makeP1Data(j);
								cntStep++;
								str_message = "**";
								Invoke(logMsg, new object[] { str_message });
							}

							str_message = "\r\n";
							Invoke(logMsg, new object[] { str_message });

							str_message = "\r\n\r\n >>>> Send gamma data to projector \r\n";
							Invoke(logMsg, new object[] { str_message });

							Program.mainCtrl.setToCompatible();
							Invoke(showMsg);
							Program.mainCtrl.sendN_Comp();

							str_message = " >>>>\r\n";
							Invoke(logMsg, new object[] { str_message });

							str_message = "\r\n status  ";
							Invoke(logMsg, new object[] { str_message });

							for (int j = (int)GammaLutIdx.GammaLut_x; j <= (int)GammaLutIdx.GammaLut_z; j++)
							{
								for (int k = 0; k < 32; k++)
								{
									Program.mainCtrl.writeEachLutToSAX(2, false, j, k);         //  指定したlutに今回のマトリックスをセットする
									Invoke(showMsg);
									// Same 20 ms pacing between LUT writes as the ZEUS path.
									Thread.Sleep(20);
									cntStep++;
								}
								str_message = "**";
								Invoke(logMsg, new object[] { str_message });
							}
							str_message = "\r\n";
							Invoke(logMsg, new object[] { str_message });

							Program.mainCtrl.setToCEDIA();
							Invoke(showMsg);
							str_message = " >>>>\r\n";
							Invoke(logMsg, new object[] { str_message });
						}
						else
						{
							cntStep = cntStep + GAMMA_CALC_STEP;
						}



						if (Program.mainCtrl.swColor)
						{
							str_message = "\r\n\r\n >>>> Color Calculation \r\n";
							Invoke(logMsg, new object[] { str_message });

							Thread.Sleep(500);                                  // とても重要！ なるべく消さないように。

							str_message = "\r\n status  ";
							Invoke(logMsg, new object[] { str_message });

							Program.mainCtrl.makeM2Data();
							cntStep++;
							str_message = "**";
							Invoke(logMsg, new object[] { str_message });

							Program.mainCtrl.readMatrixFromSAX((int)CedSAXMatrix.COLOR_PCT_CORRECT_MATRIX, true);

							Invoke(showMsg);

							cntStep++;
							str_message = "**";
							Invoke(logMsg, new object[] { str_message });

							Program.mainCtrl.readMatrixFromSAX((int)CedSAXMatrix.COLOR_PCT_MATRIX, false);

							Invoke(showMsg);

							cntStep++;
							str_message = "**";
							Invoke(logMsg, new object[] { str_message });

							Program.mainCtrl.makeM0Data();

							Invoke(showMsg);

							cntStep++;
							str_message = "**\r\n";
							Invoke(logMsg, new object[] { str_message });

							str_message = "\r\n\r\n >>>> Send color data to projector \r\n";
							Invoke(logMsg, new object[] { str_message });

							Thread.Sleep(500);                                  // とても重要！ なるべく消さないように。

							str_message = " >>>>\r\n";
							Invoke(logMsg, new object[] { str_message });

							str_message = "\r\n status  ";
							Invoke(logMsg, new object[] { str_message });

							// The colour correction is written in the same two stages as DoCalib,
							// each counted as one progress step.
							Program.mainCtrl.writeMatrixToSAX((int)CedSAXMatrix.COLOR_PCT_CORRECT_MATRIX, false);
							Invoke(showMsg);
							cntStep++;
							str_message = "**";
							Invoke(logMsg, new object[] { str_message });

							Program.mainCtrl.writeMatrixToSAX((int)CedSAXMatrix.COLOR_CORRECT_MATRIX, false);

							Invoke(showMsg);
							cntStep++;
							str_message = "**\r\n";
							Invoke(logMsg, new object[] { str_message });
						}
						else
						{
							cntStep = cntStep + COLOR_CALC_STEP;
						}
						break;

					//--- 校正完了後のログ ------------------------------------------------
					case 4:
						str_message = "\r\n\r\n >>>> Log after calibration \r\n";
						Invoke(logMsg, new object[] { str_message });

						cntStep = 0;

						// The one-minute wait applies only to ZEUS_Z1; NX types wait 500 ms before
						// the after-log.
						if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1)
							Thread.Sleep(60000);                                    // 60秒待つ（暗い青を出しているので チラつきや投影位置ズレが気にならない位）
						else
							Thread.Sleep(500);

						//パターン（2D or 3D）の準備
						if (Program.mainCtrl.source_type == SourceType._2D60Hz | Program.mainCtrl.source_type == SourceType._2D24Hz |
							Program.mainCtrl.source_type == SourceType._2D4K60Hz | Program.mainCtrl.source_type == SourceType._2D4K24Hz)
						{
							Program.mainCtrl.setSaxPattern(0, true);
						}
						else if (Program.mainCtrl.source_type == SourceType._3D24Hz)
						{
							Program.mainCtrl.setSaxPattern(2, true);
						}
						else if (Program.mainCtrl.source_type == SourceType._3D60Hz)
						{
							Program.mainCtrl.setSaxPattern(4, true);
						}
						else
						{
							Program.mainCtrl.setSaxPattern(0, false);
						}
						Invoke(showMsg);

						Thread.Sleep(2000);
						// Compatible に変更する  
						str_message = " >>>>\r\n";
						Invoke(logMsg, new object[] { str_message });
						Program.mainCtrl.setToCompatible();
						Invoke(showMsg);

						str_message = " >>>>\r\n";
						Invoke(logMsg, new object[] { str_message });

						for (int i = 0; i < 15; i++)
						{
							// measureText の表示を行う。（無いと NULL 参照エラーになる）  
							double sec = Program.mainCtrl.logCalib(i);
							Invoke(showMsg);

							// シャッタリング対策  
							Thread.Sleep(200);

							Program.mainCtrl.getValue(sec, measureType.BACK_XYZ);

							if (!b_Kai_Version_Flag && Program.mainCtrl.Y_val == -1)				//ⅰ版以外で、校正値が入らない場合は、エラー表示
							{ // 測定失敗の場合  
								Invoke(showEMsg);
							}

							if (Program.mainCtrl.X_val < 0)
							{
								Program.mainCtrl.X_val = 0;
							}

							if (Program.mainCtrl.Y_val < 0)
							{
								Program.mainCtrl.Y_val = 0;
							}

							if (Program.mainCtrl.Z_val < 0)
							{
								Program.mainCtrl.Z_val = 0;
							}

							Program.mainCtrl.log_after[(int)RGBW_TYPE.RED, i] = Program.mainCtrl.X_val / 1000;
							Program.mainCtrl.log_after[(int)RGBW_TYPE.GREEN, i] = Program.mainCtrl.Y_val / 1000;
							Program.mainCtrl.log_after[(int)RGBW_TYPE.BLUE, i] = Program.mainCtrl.Z_val / 1000;

							Invoke(logLog, new object[] { i, Program.mainCtrl.log_after[(int)RGBW_TYPE.RED, i], Program.mainCtrl.log_after[(int)RGBW_TYPE.GREEN, i], Program.mainCtrl.log_after[(int)RGBW_TYPE.BLUE, i] });
							cntStep++;
						}

						Program.mainCtrl.setToCEDIA();

						//OSD戻し
						Invoke(showMsg);
						str_message = " >>>>\r\n";
						Invoke(logMsg, new object[] { str_message });

						//チェックパターン削除
						Program.mainCtrl.setSaxPattern(0, false);

						//ZEUS特有設定解除
						Program.mainCtrl.setCMSRegister(VP_CALIB_FLAG_ZEUS, 0, true);							//色調補正バンクへ切り替え
						if (test_pattern_status_before != -1)
						{
							Program.mainCtrl.setCMSRegister(TEST_PATTERN_ZEUS, (ushort)test_pattern_status_before, true);
							test_pattern_status_before = -1;
						}

						//NX9対応
						if (Program.mainCtrl.PJ_Type == ProjectorType.NX9 ||
							Program.mainCtrl.PJ_Type == ProjectorType.NX7 ||
							Program.mainCtrl.PJ_Type == ProjectorType.NX5)
						{
							//バージョン判定
							if (Program.mainCtrl.OkVersionKai == false)									// ⅰ版対応
							{
								// Undoes NotAutoTrans from phase 0, under the same type and
								// version condition.
								Program.mainCtrl.BackAutoTrans();											// レジスタ設定を元に戻す。
							}
						}

						//設定解除
						Program.mainCtrl.writeCmsM2calcType(false, true);
						System.Threading.Thread.Sleep(50);

						Invoke(showMsg);
						str_message = " >>>>\r\n";
						Invoke(logMsg, new object[] { str_message });

						// Same restore order as the ZEUS path: CMD status first, one second of
						// waiting, then low latency.
						if(cmd_status_before != 0){						//保持値が使用中なら元に戻す
							Program.mainCtrl.setCMDStatus(cmd_status_before);
							cmd_status_before = 0;
						}

						//リモコン制御を受け付けるように一定時間待つ。
						Thread.Sleep(1000);
						if(ll_status_before != 0){							//保持値が使用中なら元に戻す
							Program.mainCtrl.setLowLatencyStatus(ll_status_before);
							ll_status_before = 0;
						}

						str_message = "\r\n\r\n finish time :";
						str_message += System.DateTime.Now.ToString(" yyyy/MM/dd  HH:mm:ss \r\n");
						Invoke(logMsg, new object[] { str_message });

						str_message = "\r\n**************************************************\r\n";
						Invoke(logMsg, new object[] { str_message });
						str_message = "                                Finish Calibration";
						Invoke(logMsg, new object[] { str_message });
						str_message = "\r\n**************************************************\r\n";
						Invoke(logMsg, new object[] { str_message });
						break;
				}

				//ステップ設定 パターンを表示してから測定開始
				status++;

			} while (status != 5);

			cntStep = 1;
			Thread.Sleep(1000);

			if (Program.mainCtrl.PJ_Type == ProjectorType.X750 ||
				Program.mainCtrl.PJ_Type == ProjectorType.X550 ||
				Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 ||
				Program.mainCtrl.PJ_Type == ProjectorType.NX9 ||
				Program.mainCtrl.PJ_Type == ProjectorType.NX7 ||
				Program.mainCtrl.PJ_Type == ProjectorType.NX5)
			{
				// Normalタイミングを表示して通常入力バッファに戻す。
				Program.mainCtrl.resetDDR();
				Program.mainCtrl.resetBypass();
			}
			// The form closes on the UI thread once the display has been reset.
			Invoke(closeForm);
		}

		#endregion

		#endregion

		#region showMessage, showErrorMessage

		/// <summary>
		/// Invoked by the workers after most projector commands. It does nothing while process_type
		/// is 0. Otherwise it aborts both threads, takes down any patterns and calibration
		/// settings, shows an error and returns to the top menu.
		/// </summary>
		private void showMessage()
		{
			if ((int)Program.mainCtrl.process_type != 0){
				if(calibThread != null){
					// Both threads are aborted before any cleanup, so the animation stops and the
					// worker can send no further commands.
					calibThread.Abort();
				}
				if(progressThread != null){
					progressThread.Abort();
				}

				// ネットワークが開いていたらクローズする
				if(Program.mainCtrl.OkNetWork){
					// Each pattern is turned off only when its flag says it is on, and all of this
					// only when OkNetWork reports the network open.
					if(Program.mainCtrl.OnReonInternalPattern){
						Program.mainCtrl.setTestPattern(0);
					}

					if(Program.mainCtrl.OnDDAdjustPattern){
						Program.mainCtrl.setAdjustPattern(0);
					}

					if(Program.mainCtrl.OnSAXPattern){
						Program.mainCtrl.setSaxPattern(0, false);
					}

					// ＤＤを元に戻す。 
					if(Program.mainCtrl.PJ_Type == ProjectorType.X750 || Program.mainCtrl.PJ_Type == ProjectorType.X550){
						// Both branches reset DDR and bypass, covering every type that set the
						// bypass in phase 0.
						Program.mainCtrl.resetDDR();
						Program.mainCtrl.resetBypass();
					}
					else if(Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5){
						Program.mainCtrl.resetDDR();
						Program.mainCtrl.resetBypass();
					}

					if(Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1){
						// 色調補正値利用バンク切り替え
						Program.mainCtrl.resetM2BankZeus();
						// For ZEUS_Z1 this undoes phase 0 and phase 2: M2 bank reset, calibration
						// flag cleared, and test pattern, lamp power and dynamic contrast restored
						// where their markers are not -1.
						Program.mainCtrl.setCMSRegister(VP_CALIB_FLAG_ZEUS, 0, true);
						if(test_pattern_status_before != -1){
							Program.mainCtrl.setCMSRegister(TEST_PATTERN_ZEUS, (ushort)test_pattern_status_before, true);
							test_pattern_status_before = -1;
						}
						if(lamp_power_status_before != -1){
							string str;
							byte[] bdata = new byte[1];	
							str = string.Format("{0,0:X1}", lamp_power_status_before);
							Program.mainCtrl.adjParam.lampPower = Encoding.ASCII.GetBytes(str);	
							Program.mainCtrl.setPctAdjParam(6);						// color
							lamp_power_status_before = -1;
						}
						if(Program.mainCtrl.dynamic_ctrl_status_before != -1){
							Program.mainCtrl.setDynamicCtrlStatus(Program.mainCtrl.dynamic_ctrl_status_before);	//ダイナミックコントラストを戻す	
							Program.mainCtrl.dynamic_ctrl_status_before = -1;
						}
						Program.mainCtrl.writeCmsM2calcType(false, true);
						System.Threading.Thread.Sleep(50);
					}
					else if(Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5){
						//ZEUS特有設定解除
						Program.mainCtrl.setCMSRegister(VP_CALIB_FLAG_ZEUS, 0, true);				//色調補正バンク切り替え
						if(test_pattern_status_before != -1){
							Program.mainCtrl.setCMSRegister(TEST_PATTERN_ZEUS, (ushort)test_pattern_status_before, true);
							test_pattern_status_before = -1;
						}

						// For NX types this clears the calibration flag, restores the test
						// pattern, undoes NotAutoTrans and resets the CMS calculation setting.
						Program.mainCtrl.BackAutoTrans();						// レジスタ設定を元に戻す。
						Program.mainCtrl.writeCmsM2calcType(false, true);
						System.Threading.Thread.Sleep(50);
					}

					// 色調補正値利用バンク切り替え
					Program.mainCtrl.setToCEDIA();
					// ネットワーク終了
					Program.mainCtrl.shutDownNetwork();
				}

				// The error dialog is modal to this form, so the switch to the top menu below
				// waits until it is dismissed.
				MessageBox.Show(this, Program.mainCtrl.rm.GetString("str_error_1"), Program.mainCtrl.rm.GetString("str_title_message1"), MessageBoxButtons.OK);

				// Hands focus back to the top menu, shows it and hides this form before closing
				// it.
				Program.mainCtrl.focusForm = 0;
				Program.topMenu.Visible = true;
				Program.topMenu.ShowInTaskbar = true;
				Visible = false;
				ShowInTaskbar = false;

				Close();
			}
		}

		/// <summary>
		/// Invoked by the workers when a reading returns Y = -1. It offers Retry or Cancel. A
		/// successful reconnect leaves the form in the stopped state for the user to restart;
		/// anything else cleans up and returns to the top menu.
		/// </summary>
		private void showErrorMessage()
		{
			// センサー・ネットワークの切断処理
			SensorType tempType = Program.mainCtrl.sensor_type;

			// sensor_type is kept in tempType before shutDownSensor and written back on Retry, so
			// initSensor reconnects the same kind of sensor.
			Program.mainCtrl.shutDownSensor();

			DialogResult ret = MessageBox.Show(this, Program.mainCtrl.rm.GetString("str_error_2_2"), Program.mainCtrl.rm.GetString("str_title_message1"), MessageBoxButtons.RetryCancel);

			if(ret == DialogResult.Retry){
				Program.mainCtrl.sensor_type = tempType;

				// センサー接続し直し
				Program.mainCtrl.initSensor();

				// After a good reconnect both threads are aborted and the form returns to its
				// stopped state with status 0 and an empty log. A new run starts only when Stop is
				// pressed again.
				if(Program.mainCtrl.OkConnectSensor){
					//--- 測定関連スレッド強制終了 ---
					if(calibThread != null){
						calibThread.Abort();
					}
					if(progressThread != null){
						progressThread.Abort();
					}

					//--- ログ表示部分強制解除 ---
					progress.Location = new Point(PROGRESS_X, PROGRESS_Y);
					calibStart_Stop = false;
					status = 0;
					Log.Clear();
					warning_help.Text = Program.mainCtrl.rm.GetString("str_help_btn8_2");
					// SwitchType 7 with the NORMAL image is the look for the stopped state;
					// Stop_MouseUp sets 6 when it starts a run.
					Stop.SwitchType = 7;
					Stop.changeImageType(Icon_Library.Switch.ImageType.NORMAL);
					return;
				}
				else{
					// Reached when Retry was chosen but the sensor did not reconnect. The shared
					// cleanup below then runs as for Cancel.
					MessageBox.Show(this, Program.mainCtrl.rm.GetString("str_error_4"), Program.mainCtrl.rm.GetString("str_title_message1"), MessageBoxButtons.OK);
				}
			}
			else{
				MessageBox.Show(this, Program.mainCtrl.rm.GetString("str_error_3") , Program.mainCtrl.rm.GetString("str_title_message1"), MessageBoxButtons.OK);
			}

			// ネットワークが開いていたらクローズする
			if(Program.mainCtrl.OkNetWork){
				if(Program.mainCtrl.OnReonInternalPattern){
					Program.mainCtrl.setTestPattern(0);
				}

				if (Program.mainCtrl.OnDDAdjustPattern){
					Program.mainCtrl.setAdjustPattern(0);
				}

				if (Program.mainCtrl.OnSAXPattern){
					Program.mainCtrl.setSaxPattern(0, false);
				}

				// ＤＤを元に戻す。 
				if(Program.mainCtrl.PJ_Type == ProjectorType.X750 || Program.mainCtrl.PJ_Type == ProjectorType.X550){
					Program.mainCtrl.resetDDR();
					Program.mainCtrl.resetBypass();
				}
				else if(Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5){
					Program.mainCtrl.resetDDR();
					Program.mainCtrl.resetBypass();
				}

				if(Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1){
					// 色調補正値利用バンク切り替え
					Program.mainCtrl.resetM2BankZeus();
					Program.mainCtrl.setCMSRegister(VP_CALIB_FLAG_ZEUS, 0, true);
					if(test_pattern_status_before != -1){
						Program.mainCtrl.setCMSRegister(TEST_PATTERN_ZEUS, (ushort)test_pattern_status_before, true);
						test_pattern_status_before = -1;
					}
					if(lamp_power_status_before != -1){
						string str;
						byte[] bdata = new byte[1];	
						str = string.Format("{0,0:X1}", lamp_power_status_before);
						Program.mainCtrl.adjParam.lampPower = Encoding.ASCII.GetBytes(str);	
						Program.mainCtrl.setPctAdjParam(6);						// color
						lamp_power_status_before = -1;
					}
					if(Program.mainCtrl.dynamic_ctrl_status_before != -1){
						Program.mainCtrl.setDynamicCtrlStatus(Program.mainCtrl.dynamic_ctrl_status_before);	//ダイナミックコントラストを戻す	
						Program.mainCtrl.dynamic_ctrl_status_before = -1;
					}
					Program.mainCtrl.writeCmsM2calcType(false, true);
					System.Threading.Thread.Sleep(50);
				}
				else if(Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5){
					//ZEUS特有設定解除
					Program.mainCtrl.setCMSRegister(VP_CALIB_FLAG_ZEUS, 0, true);				//色調補正バンク切り替え
					if(test_pattern_status_before != -1){
						Program.mainCtrl.setCMSRegister(TEST_PATTERN_ZEUS, (ushort)test_pattern_status_before, true);
						test_pattern_status_before = -1;
					}

					Program.mainCtrl.BackAutoTrans();						// レジスタ設定を元に戻す。
					Program.mainCtrl.writeCmsM2calcType(false, true);
					// For NX types the aperture saved before the colour phase is put back, and
					// aperture_before is set to null so it is not restored twice.
					if(Program.mainCtrl.aperture_before != null){					//校正前の設定値を使っていたら校正前の状態に戻す
						Program.mainCtrl.adjParam.lensAperture = Program.mainCtrl.aperture_before;
						Program.mainCtrl.setPctAdjParam(5);
						Program.mainCtrl.aperture_before = null;
					}
					System.Threading.Thread.Sleep(50);
				}

				// ネットワークが開いていた場合、全て閉じる
				if(Program.mainCtrl.OkNetWork){
					// 色調補正値利用バンク切り替え
					Program.mainCtrl.setToCEDIA();
					// ネットワーク終了
					Program.mainCtrl.shutDownNetwork();
				}
			}

			// After cleanup, focus goes back to the top menu and this form closes; FormClosing
			// then aborts any thread still set.
			Program.mainCtrl.focusForm = 0;
			Program.topMenu.Visible = true;
			Program.topMenu.ShowInTaskbar = true;
			Visible = false;
			ShowInTaskbar = false;
			Close();
		}

		#endregion

		#region totop_MouseUp, totop_MouseEnter, totop_MouseLeave

		/// <summary>
		/// Set while the confirmation dialog is open and cleared on Cancel, so repeated clicks
		/// cannot open a second dialog. It is left set when the form closes.
		/// </summary>
		bool click_flag = false;					// 連続入力を防ぐ

		private void totop_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(click_flag)           return;

			click_flag = true;

			DialogResult ret;

			// Phase 3, the calculation and writing phase, shows a different confirmation text
			// (str_message4) from the other phases.
			if (status != 3) {
				ret = MessageBox.Show(this, Program.mainCtrl.rm.GetString("str_message3"), Program.mainCtrl.rm.GetString("str_title_message1"), MessageBoxButtons.OKCancel);
			} else {
				ret = MessageBox.Show(this, Program.mainCtrl.rm.GetString("str_message4"), Program.mainCtrl.rm.GetString("str_title_message1"), MessageBoxButtons.OKCancel);
			}

			// CompareTo returning 0 means the user chose OK. The threads are not aborted here;
			// Close below raises FormClosing, which does that.
			if(ret.CompareTo(DialogResult.OK) == 0){
				// ネットワークが開いていたらクローズする
				if(Program.mainCtrl.OkNetWork){
					if(Program.mainCtrl.OnReonInternalPattern){
						Program.mainCtrl.setTestPattern(0);
					}

					if(Program.mainCtrl.OnDDAdjustPattern){
						Program.mainCtrl.setAdjustPattern(0);
					}

					if(Program.mainCtrl.OnSAXPattern){
						Program.mainCtrl.setSaxPattern(0, false);
					}

					// ＤＤを元に戻す。 
					if (Program.mainCtrl.PJ_Type == ProjectorType.X750 || Program.mainCtrl.PJ_Type == ProjectorType.X550) {
						Program.mainCtrl.resetDDR();
						Program.mainCtrl.resetBypass();
					}
					else if(Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5){
						Program.mainCtrl.resetDDR();
						Program.mainCtrl.resetBypass();
					}

					if(Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1){
						// 色調補正値利用バンク切り替え
						Program.mainCtrl.resetM2BankZeus();
						Program.mainCtrl.setCMSRegister(VP_CALIB_FLAG_ZEUS, 0, true);
						if(test_pattern_status_before != -1){
							Program.mainCtrl.setCMSRegister(TEST_PATTERN_ZEUS, (ushort)test_pattern_status_before, true);
							test_pattern_status_before = -1;
						}
						if(lamp_power_status_before != -1){
							string str;
							byte[] bdata = new byte[1];	
							str = string.Format("{0,0:X1}", lamp_power_status_before);
							Program.mainCtrl.adjParam.lampPower = Encoding.ASCII.GetBytes(str);	
							Program.mainCtrl.setPctAdjParam(6);						// color
							lamp_power_status_before = -1;
						}
						if(Program.mainCtrl.dynamic_ctrl_status_before != -1){
							Program.mainCtrl.setDynamicCtrlStatus(Program.mainCtrl.dynamic_ctrl_status_before);	//ダイナミックコントラストを戻す	
							Program.mainCtrl.dynamic_ctrl_status_before = -1;
						}
						Program.mainCtrl.writeCmsM2calcType(false, true);
						System.Threading.Thread.Sleep(50);
					}
					else if(Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5){
						//ZEUS特有設定解除
						Program.mainCtrl.setCMSRegister(VP_CALIB_FLAG_ZEUS, 0, true);				//色調補正バンク切り替え
						if(test_pattern_status_before != -1){
							Program.mainCtrl.setCMSRegister(TEST_PATTERN_ZEUS, (ushort)test_pattern_status_before, true);
							test_pattern_status_before = -1;
						}

						Program.mainCtrl.BackAutoTrans();						// レジスタ設定を元に戻す。
						Program.mainCtrl.writeCmsM2calcType(false, true);
						if(Program.mainCtrl.aperture_before != null){					//校正前の設定値を使っていたら校正前の状態に戻す
							Program.mainCtrl.adjParam.lensAperture = Program.mainCtrl.aperture_before;
							Program.mainCtrl.setPctAdjParam(5);
							Program.mainCtrl.aperture_before = null;
						}
						System.Threading.Thread.Sleep(50);
					}

					if(Program.mainCtrl.OkNetWork){
						// 色調補正値利用バンク切り替え
						Program.mainCtrl.setToCEDIA();
						// ネットワーク終了
						Program.mainCtrl.shutDownNetwork();
					}
				}

				// Same return to the top menu as the error paths. The early return keeps
				// click_flag set while the form goes away.
				Program.mainCtrl.focusForm = 0;
				Program.topMenu.Visible = true;
				Program.topMenu.ShowInTaskbar = true;
				Visible = false;
				ShowInTaskbar = false;

				Close();
				return;
			}

			// Cancel re-enables the button for the next click.
			click_flag = false;
		}

		private void totop_MouseEnter(object sender, System.EventArgs e)
		{
			// The help text and icon are shown only when onFocusHelp is on; the icon image is set
			// either way.
			warning_help.Text = Program.mainCtrl.rm.GetString("str_help_btn7");
			if(Program.mainCtrl.onFocusHelp){
				warning_help.Visible = true;
			}

			help_icon.BackgroundImage = Properties.Resources.button50_a;
			if(Program.mainCtrl.onFocusHelp){
				help_icon.Visible = true;
			}
		}

		private void totop_MouseLeave(object sender, System.EventArgs e)
		{
			// Hides the help text and icon shown on enter, again only when onFocusHelp is on.
			if(Program.mainCtrl.onFocusHelp){
				warning_help.Visible = false;
			}

			if(Program.mainCtrl.onFocusHelp){
				help_icon.Visible = false;
			}
		}
		
		#endregion

		#region Stop_MouseUp, Stop_MouseEnter, Stop_MouseLeave

		/// <summary>
		/// Toggles the run. If threads are running, it aborts them and resets the display;
		/// otherwise it starts a new worker chosen by projector type, plus a new animation thread.
		/// </summary>
		private void Stop_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Clicks during phase 3 are ignored, so a stop cannot come while calculation results
			// are being written to the projector.
			if (status != 3) {
				if (calibStart_Stop == true) {
					//--- 測定関連スレッド強制終了 ---
					if(calibThread != null){
						calibThread.Abort();
					}
					if(progressThread != null){
						progressThread.Abort();
					}

					//--- ログ表示部分強制解除 ---
					progress.Location = new Point(PROGRESS_X, PROGRESS_Y);
					// Resetting status to 0 makes the next start begin at phase 0, because the
					// worker's loop starts from the field's current value.
					calibStart_Stop = false;
					status = 0;
					Log.Clear();
					warning_help.Text = Program.mainCtrl.rm.GetString("str_help_btn8_2");
					Stop.SwitchType = 7;
					Stop.changeImageType(Icon_Library.Switch.ImageType.NORMAL);
				}
				else {
					//--- 測定関連スレッド生成・スタート ---
					if(Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1){
						// The worker is chosen the same way as in doCalib_Load: ZEUS_Z1, then
						// NX9/NX7/NX5, then every other type.
						calibThread = new Thread(new ThreadStart(DoCalib_ZEUS));
					}
					else if (Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5){
						calibThread = new Thread(new ThreadStart(DoCalib_LEOCI));
					}
					else{
						calibThread = new Thread(new ThreadStart(DoCalib));
					}

					calibThread.Start();

					// A fresh animation thread is needed because the previous one was aborted when
					// the run stopped.
					progressThread = new Thread(new ThreadStart(showProgress));
					progressThread.Start();

					calibStart_Stop = true;
					warning_help.Text = Program.mainCtrl.rm.GetString("str_help_btn8_1");
					Stop.SwitchType = 6;
					Stop.changeImageType(Icon_Library.Switch.ImageType.NORMAL);
				}
			}
		}

		private void Stop_MouseEnter(object sender, System.EventArgs e)
		{
			// The help text shows the action the next click will take, matching calibStart_Stop.
			if(calibStart_Stop){
				warning_help.Text = Program.mainCtrl.rm.GetString("str_help_btn8_1");
			}
			else{
				warning_help.Text = Program.mainCtrl.rm.GetString("str_help_btn8_2");
			}

			if(Program.mainCtrl.onFocusHelp){
				warning_help.Visible = true;
			}

			help_icon.BackgroundImage = Properties.Resources.button50_a;
			if(Program.mainCtrl.onFocusHelp){
				help_icon.Visible = true;
			}
		}

		private void Stop_MouseLeave(object sender, System.EventArgs e)
		{
			if(Program.mainCtrl.onFocusHelp){
				warning_help.Visible = false;
			}

			if(Program.mainCtrl.onFocusHelp){
				help_icon.Visible = false;
			}
		}

		#endregion

		#region doCalib_FormClosing, doCalib_Load

		/// <summary>
		/// Aborts any thread that was created, on every close path: the end of a pass, an error,
		/// the top-menu button or a stop.
		/// </summary>
		private void doCalib_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			if(calibThread != null){
				calibThread.Abort();
			}
			if(progressThread != null){
				progressThread.Abort();
			}
		}

		/// <summary>
		/// Prepares and starts a pass as soon as the form loads: gamma point count, sensor setup,
		/// then the animation and worker threads.
		/// </summary>
		private void doCalib_Load(object sender, System.EventArgs e)
		{
			// 校正ポイントの取得  
			if(Program.mainCtrl.gammaCalibType == 0){
				// gammaCalibType 0 gives 20 points, 1 gives 9 and 2 gives 33; any other value
				// gives 17.
				stepGamma = 20;
			}
			else if(Program.mainCtrl.gammaCalibType == 1){
				stepGamma = 9;
			}
			else if(Program.mainCtrl.gammaCalibType == 2){
				stepGamma = 33;
			}
			else{
				stepGamma = 17;
			}

			// センサー初期設定
			Program.mainCtrl.initCalib();

			// initCalib has already run, so the sensor is set up before either thread starts. The
			// animation thread starts first so progress is drawn as soon as the worker begins.
			progressThread = new Thread(new ThreadStart(showProgress));
			progressThread.Start();

			//--- 測定関連スレッド生成・スタート ---
			if(Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1){
				calibThread = new Thread(new ThreadStart(DoCalib_ZEUS));
			}
			else if (Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5){
				calibThread = new Thread(new ThreadStart(DoCalib_LEOCI));
			}
			else{
				calibThread = new Thread(new ThreadStart(DoCalib));
			}
			calibThread.Start();

			// Marks the run as active so the first Stop click aborts it instead of starting a
			// second one.
			calibStart_Stop = true;
		}
		
		#endregion

		#region Dispose

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components is disposed only on the disposing path. Brushes and fonts from the paint
			// handlers are disposed in those handlers instead.
			if (disposing && components != null){
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(doCalib));
            this.topLine = new System.Windows.Forms.PictureBox();
            this.Stop = new Icon_Library.Switch();
            this.progress = new System.Windows.Forms.PictureBox();
            this.Log = new System.Windows.Forms.TextBox();
            this.totop = new Icon_Library.Switch();
            this.help_icon = new System.Windows.Forms.PictureBox();
            this.warning_help = new System.Windows.Forms.Label();
            this.Title = new System.Windows.Forms.Label();
            this.progress_label = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.topLine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.progress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.help_icon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.progress_label)).BeginInit();
            this.SuspendLayout();
            // 
            // topLine
            // 
            this.topLine.BackColor = System.Drawing.Color.LightGray;
            this.topLine.Location = new System.Drawing.Point(0, 60);
            this.topLine.Name = "topLine";
            this.topLine.Size = new System.Drawing.Size(800, 1);
            this.topLine.TabIndex = 15;
            this.topLine.TabStop = false;
            // 
            // Stop
            // 
            this.Stop.BackColor = System.Drawing.Color.Transparent;
            this.Stop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("Stop.BackgroundImage")));
            this.Stop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.Stop.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Stop.Language = 0;
            this.Stop.Location = new System.Drawing.Point(711, 540);
            this.Stop.Name = "Stop";
            this.Stop.Size = new System.Drawing.Size(57, 35);
            this.Stop.SwitchType = 6;
            this.Stop.TabIndex = 33;
            this.Stop.MouseEnter += new System.EventHandler(this.Stop_MouseEnter);
            this.Stop.MouseLeave += new System.EventHandler(this.Stop_MouseLeave);
            this.Stop.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Stop_MouseUp);
            // 
            // progress
            // 
            this.progress.BackColor = System.Drawing.Color.Transparent;
            this.progress.BackgroundImage = global::AppCtrl.Properties.Resources.projector_b;
            this.progress.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.progress.Location = new System.Drawing.Point(PROGRESS_X, PROGRESS_Y);
            this.progress.Name = "progress";
            this.progress.Size = new System.Drawing.Size(135, 135);
            this.progress.TabIndex = 34;
            this.progress.TabStop = false;
            this.progress.Paint += new System.Windows.Forms.PaintEventHandler(this.progress_Paint);
            // 
            // Log
            // 
            this.Log.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
            this.Log.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Log.ForeColor = System.Drawing.Color.DeepSkyBlue;
            this.Log.Location = new System.Drawing.Point(400, 105);
            this.Log.Multiline = true;
            this.Log.Name = "Log";
            this.Log.ReadOnly = true;
            this.Log.Size = new System.Drawing.Size(360, 400);
            this.Log.TabIndex = 35;
            // 
            // totop
            // 
            this.totop.BackColor = System.Drawing.Color.Transparent;
            this.totop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("totop.BackgroundImage")));
            this.totop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.totop.Cursor = System.Windows.Forms.Cursors.Hand;
            this.totop.Language = 0;
            this.totop.Location = new System.Drawing.Point(32, 540);
            this.totop.Name = "totop";
            this.totop.Size = new System.Drawing.Size(57, 35);
            this.totop.SwitchType = 5;
            this.totop.TabIndex = 42;
            this.totop.MouseEnter += new System.EventHandler(this.totop_MouseEnter);
            this.totop.MouseLeave += new System.EventHandler(this.totop_MouseLeave);
            this.totop.MouseUp += new System.Windows.Forms.MouseEventHandler(this.totop_MouseUp);
            // 
            // help_icon
            // 
            this.help_icon.BackColor = System.Drawing.Color.Transparent;
            this.help_icon.BackgroundImage = global::AppCtrl.Properties.Resources.button40_a;
            this.help_icon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.help_icon.Location = new System.Drawing.Point(147, 544);
            this.help_icon.Name = "help_icon";
            this.help_icon.Size = new System.Drawing.Size(30, 30);
            this.help_icon.TabIndex = 44;
            this.help_icon.TabStop = false;
            this.help_icon.Visible = false;
            // 
            // warning_help
            // 
            this.warning_help.AutoSize = true;
            this.warning_help.BackColor = System.Drawing.Color.Transparent;
            this.warning_help.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.warning_help.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.warning_help.Location = new System.Drawing.Point(185, 551);
            this.warning_help.Name = "warning_help";
            this.warning_help.Size = new System.Drawing.Size(83, 14);
            this.warning_help.TabIndex = 43;
            this.warning_help.Text = "help & warning";
            this.warning_help.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.warning_help.Visible = false;
            // 
            // Title
            // 
            this.Title.AutoSize = true;
            this.Title.BackColor = System.Drawing.Color.Transparent;
            this.Title.Font = new System.Drawing.Font("Arial", 19F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Title.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.Title.Location = new System.Drawing.Point(15, 20);
            this.Title.Name = "Title";
            this.Title.Size = new System.Drawing.Size(59, 26);
            this.Title.TabIndex = 45;
            this.Title.Text = "Title";
            this.Title.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // progress_label
            // 
            this.progress_label.BackColor = System.Drawing.Color.Transparent;
            this.progress_label.Location = new System.Drawing.Point(32, PROGRESS_Y);
            this.progress_label.Name = "progress_label";
            this.progress_label.Size = new System.Drawing.Size(180, 450);
            this.progress_label.TabIndex = 46;
            this.progress_label.TabStop = false;
            this.progress_label.Paint += new System.Windows.Forms.PaintEventHandler(this.progress_label_Paint);
            // 
            // doCalib
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.BackgroundImage = global::AppCtrl.Properties.Resources.back;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.progress_label);
            this.Controls.Add(this.Title);
            this.Controls.Add(this.help_icon);
            this.Controls.Add(this.warning_help);
            this.Controls.Add(this.totop);
            this.Controls.Add(this.Log);
            this.Controls.Add(this.progress);
            this.Controls.Add(this.Stop);
            this.Controls.Add(this.topLine);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "doCalib";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Projector Calibration Software";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.doCalib_FormClosing);
            this.Load += new System.EventHandler(this.doCalib_Load);
            ((System.ComponentModel.ISupportInitialize)(this.topLine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.progress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.help_icon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.progress_label)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion


		#region 定数定義 - 通常の校正 - ZEUS/LEOCI用

		/// <summary>
		/// Register identifiers for the ZEUS, NX and abort paths: the test pattern state register
		/// and the calibration flag register, the latter set to 1 for a run and 0 after it.
		/// </summary>
		ushort TEST_PATTERN_ZEUS = 40;						//校正中テストパターン切替え用
		ushort VP_CALIB_FLAG_ZEUS = 0x16;					//色調補正バンク切り替え用
		/// <summary>
		/// -1 means nothing saved. Phase 0 of the ZEUS and NX paths saves the value, and phase 4 or
		/// any abort path restores it and sets the marker back to -1.
		/// </summary>
		int test_pattern_status_before = -1;				//校正前のテストパターン処理状態
		/// <summary>
		/// -1 means nothing saved. The ZEUS colour phase saves the parsed lamp power, and the end
		/// of that phase or an abort path restores it.
		/// </summary>
		int lamp_power_status_before = -1;					//色純度用設定値を退避 
		/// <summary>
		/// Factor 4 for SpyderX readings, the same factor the NX path applies to its before-log and
		/// gamma readings.
		/// </summary>
		const int Coeff_SpyderX = 4;						//SpyderX を使った場合の測定値 とプロジェクター単体での輝度の違いを補正する

		#endregion

		#region デリゲートの定義

		/// <summary>
		/// Delegate types used with Control.Invoke, so the worker and animation threads can call
		/// the form's UI methods on the UI thread.
		/// </summary>
		private delegate void delegateMeasureIt(double sec, measureType type);
		private delegate void delegateShowErrorMessage();
		private delegate void delegateShowMessage();
		private delegate bool delegateOnMeasureFlag();
		private delegate void delegateCloseThisForm();

		private delegate void delegateGammaLogToText(int color, int step, double value);
		private delegate void delegateColorLogToText(int step, double value_x, double value_y, double value_z);
		private delegate void delegateLogLogToText(int step, double value_x, double value_y, double value_z);
		private delegate void delegateMessageToText(string str_message);

		/// <summary>
		/// Target type for the animation thread's Invoke of changeStatusLocation.
		/// </summary>
		private delegate void delegateChangeStatusLocation();

		#endregion

		private System.Windows.Forms.PictureBox topLine;

		/// <summary>
		/// Container disposed in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private Icon_Library.Switch Stop;
		private System.Windows.Forms.PictureBox progress;
		private System.Windows.Forms.TextBox Log;

		private Icon_Library.Switch totop;
		private System.Windows.Forms.PictureBox help_icon;
		private System.Windows.Forms.Label warning_help;
		private System.Windows.Forms.Label Title;
		private System.Windows.Forms.PictureBox progress_label;
	}
}
