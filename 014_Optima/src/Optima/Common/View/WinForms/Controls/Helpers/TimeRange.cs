using System;
using Optima.Common.Helpers;

namespace Optima.Common.View.WinForms.Controls.Helpers
{
    /// <summary>
    /// Represents a range of times based on two time editors.
    /// </summary>
    public class TimeRange
    {
        private readonly OpTimeEdit _startDateEdit, _endDateEdit;
        private readonly TimeSpan _offsetValue;

        /// <summary>
        /// Initializes new instance of the <see cref="TimeRange" /> class.
        /// </summary>
        /// <param name="startDateEdit">Start <see cref="OpTimeEdit"/></param>
        /// <param name="endDateEdit">End <see cref="OpTimeEdit"/></param>
        /// <param name="offsetValue">Offset</param>
        public TimeRange(OpTimeEdit startDateEdit, OpTimeEdit endDateEdit, TimeSpan offsetValue)
        {
            _startDateEdit = startDateEdit;
            _endDateEdit = endDateEdit;
            _offsetValue = offsetValue;
        }

        /// <summary>
        /// There is no matching removal, so the handlers stay attached for the editors' lifetime.
        /// </summary>
        public void SetBoundaries()
        {
            _startDateEdit.AfterEditValueChanged += OnDateChanged;
            _endDateEdit.AfterEditValueChanged += OnDateChanged;
        }

        private void OnDateChanged(object sender, EventArgs e) => ForceValidity();

        private void ForceValidity()
        {
            // Compares full date and time values.
            if (_endDateEdit.Time < _startDateEdit.Time)
            {
                // When both are on the start's day, the end moves to the next day and keeps its
                // hour and minute, with seconds dropped. E.g. start 22:00, end 06:30 gives 06:30
                // the next day. Otherwise the end becomes start plus the offset.
                _endDateEdit.Time = _endDateEdit.Time.IsTheSameDay(_startDateEdit.Time) 
                    ? _startDateEdit.Time.AddDays(1).SetTime(new TimeSpan(_endDateEdit.Time.Hour, _endDateEdit.Time.Minute, 0)) 
                    : _startDateEdit.Time.Add(_offsetValue);
            }
        }

    }
}
