using System;
namespace Optima.Common.View.WinForms.Controls.Helpers
{
   /// <summary>
   /// Represents a range of dates and times based on two date editors.
   /// </summary>
   public class DateTimeRange
   {
      private readonly OpDateEdit _startDateEdit, _endDateEdit;
      private bool _boundariesCreated;

      /// <summary>
      /// Initializes new instance of the <see cref="DateTimeRange" /> class.
      /// </summary>
      /// <param name="startDateEdit">Start <see cref="OpDateEdit"/></param>
      /// <param name="endDateEdit">End <see cref="OpDateEdit"/></param>
      public DateTimeRange(OpDateEdit startDateEdit, OpDateEdit endDateEdit)
      {
         _startDateEdit = startDateEdit;
         _endDateEdit = endDateEdit;
      }

      /// <summary>
      /// Forces the <see cref="OpDateEdit"/> controls to interact valid with each other.
      /// </summary>
      public void SetBoundaries()
      {
         // Both editors trigger the check, so the end is corrected whichever one changes.
         _startDateEdit.AfterEditValueChanged += OnDateChanged;
         _endDateEdit.AfterEditValueChanged += OnDateChanged;
         _boundariesCreated = true;
      }
      public void DeleteBoundaries()
      {
         // Calling this without a prior SetBoundaries does nothing.
         if (!_boundariesCreated) return;
         _startDateEdit.AfterEditValueChanged -= OnDateChanged;
         _endDateEdit.AfterEditValueChanged -= OnDateChanged;
         _boundariesCreated = false;
      }
      private void OnDateChanged(object sender, EventArgs e) => ForceValidity();
      private void ForceValidity()
      {
         // Only the end moves, and the start is never changed. E.g. start 10 May, end 8 May gives
         // end 10 May.
         if (_endDateEdit.DateTime < _startDateEdit.DateTime) _endDateEdit.DateTime = _startDateEdit.DateTime;
      }
   }
}
