using System;
using Optima.Common.Logic.Log;

namespace Optima.Common.View.Log
{
	/// <summary>Struktura opisujåca parametry paska post©pu.</summary>
	public class Progress : IProgress
	{
		#region Atrybuty
		int min; //< minimalna pozycja suwaka
		int max; //< maksymalna pozycja suwaka
		int step; //< krok przy wywo│aniu Progress()
		int position; //< aktualna pozycja suwaka
		bool advanceInTime; //< poruszanie suwakiem w czasie
		bool visible; //< czy widoczny
		bool doEvents; //< czy nieprzerwana praca
		bool marquee; //< czy kolorowy pasek biegnie

		DateTime lastTime = DateTime.MinValue; //< czas ostatniego progressu
		#endregion

		#region Zdarzenia (si_)
		/// <summary>
		/// The property setters raise DefinitionChanged only when a value really changes; DoEvents
		/// and MoveProgress never raise it.
		/// </summary>
		event EventHandler si_DefinitionChanged; //< zmiana w parametrach progressu
		event EventHandler si_PositionChanged; //< zmiana pozycji paska
		internal event EventHandler si_End;
		#endregion

		#region W│asności
		/// <summary>Minimalna pozycja suwaka.</summary>
		public int Min
		{
			get { return min; }
			set
			{
				if (min != value)
				{
					min = value;
					OnDefinitionChanged();
				}
			}
		}
		/// <summary>Maksymalna pozycja suwaka.</summary>
		public int Max
		{
			get { return max; }
			set
			{
				if (max != value)
				{
					max = value;
					OnDefinitionChanged();
				}
			}
		}
		/// <summary>Krok przy wywo│aniu metody Progress.</summary>
		public int Step
		{
			get { return step; }
			set
			{
				if (step != value)
				{
					step = value;
					OnDefinitionChanged();
				}
			}
		}
		/// <summary>Aktualna pozycja suwaka</summary>
		public int Position
		{
			get { return position; }
			set
			{
				// The comparison uses the raw value, so setting the same out-of-range value twice
				// still wraps and raises PositionChanged.
				if (position != value)
				{
					// A value past Max wraps back into the range by its overshoot, e.g. Min 0, Max
					// 100, value 105 gives 5; below Min it wraps from the top, value -3 gives 97.
					// Only one wrap is applied, so a jump larger than the range can still leave
					// the position outside it.
					if (value > max)
						value = value - max + min;
					if (value < min)
						value = max - min + value;
					position = value;
					OnPositionChanged();
				}
			}
		}
		/// <summary>Czy paskiem poruszaŌ w czasie.</summary>
		public bool AdvanceInTime
		{
			get { return advanceInTime; }
			set
			{
				if (advanceInTime != value)
				{
					advanceInTime = value;
					OnDefinitionChanged();
				}
			}
		}
		/// <summary>Czy pasek jest widoczny.</summary>
		public bool Visible
		{
			get { return visible; }
			set
			{
				if (visible != value)
				{
					visible = value;
					OnDefinitionChanged();
				}
			}
		}
		/// <summary>Czy pracujŌca w tle aplikacja ma nie zawieszaŌ si©.</summary>
		public bool DoEvents
		{
			get { return doEvents; }
			set { doEvents = value; }
		}
		/// <summary>Czy pasek p│ywa sobie... (ang. marquee).</summary>
		public bool Marquee
		{
			get { return marquee; }
			set
			{
				if (marquee != value)
				{
					marquee = value;
					OnDefinitionChanged();
				}
			}
		}
		/// <summary>Zdarzenie rzucane przy zmianie dowolnej w│asno╤i.</summary>
		/// <remarks>O ile nie jest to zwi¹zane ze zmian¹ warto╤ci odpowiadaj¹cej temu zdarzeniu.</remarks>
		public event EventHandler DefinitionChanged
		{
			add { si_DefinitionChanged += value; }
			remove { si_DefinitionChanged -= value; }
		}
		/// <summary>Zdarzenie rzucane przy zmianie pozycji suwaka.</summary>
		public event EventHandler PositionChanged
		{
			add { si_PositionChanged += value; }
			remove { si_PositionChanged -= value; }
		}
		/// <summary>Zdarzenie rzucane przy zakoäczeniu pracy.</summary>
		public event EventHandler End
		{
			add { si_End += value; }
			remove { si_End -= value; }
		}
		#endregion

		#region Metody
		/// <summary>Ustawia suwak na ko±cu zakresu minimum-maksimum.</summary>
		public void ToEnd()
		{
			Position = Max;
		}
		/// <summary>Ustawia suwak na pocz¹tku zakresu minimum-maksimum.</summary>
		public void ToStart()
		{
			Position = Min;
		}
		/// <summary>Powoduje zwi©kszenie pozycji suwaka o wielko╤ progressu.</summary>
		void IProgress.Progress()
		{
			int step = this.step;
			if (AdvanceInTime)
			{
				if (this.lastTime == DateTime.MinValue)
					this.lastTime = DateTime.Now;
				// In timed mode the step is scaled by seconds since the previous call: Step 1 and
				// 2.6 s elapsed give a step of 3 after rounding. The first call only stamps the
				// time, so it advances by 0.
				step = Convert.ToInt32((DateTime.Now - this.lastTime).TotalSeconds * step);
				this.lastTime = DateTime.Now;
			}
			Position += step;
		}
		/// <summary>Wywo│anie zdarzenia <see cref="DefinitionChanged"/></summary>
		void OnDefinitionChanged()
		{
			if (si_DefinitionChanged != null)
				si_DefinitionChanged(this, EventArgs.Empty);
		}
		/// <summary>Wywo│anie zdarzenia <see cref="PositionChanged"/>.</summary>
		void OnPositionChanged()
		{
			if (si_PositionChanged != null)
				si_PositionChanged(this, EventArgs.Empty);
		}
		/// <summary>Metoda wywo│ywana, gdy operacja jest zakoäczona.</summary>
		internal void InternalOnEnd()
		{
			if (si_End != null)
				si_End(this, EventArgs.Empty);
		}
		#endregion

		#region Konstruktor
		/// <summary>Konstruktor, inicjalizuje domy╤lne warto╤ci.</summary>
		public Progress()
		{
			max = 100;
			step = 1;
			lastTime = DateTime.MinValue;
			visible = true;
			doEvents = true;
			// Max 100 and Step 1 make a fresh bar a percentage scale starting at Min 0.
			moveProgress = true;
		}
		#endregion

		public bool MoveProgress
		{
			get { return moveProgress; }
			set { moveProgress = value; }
		}
		bool moveProgress;
	}
}
