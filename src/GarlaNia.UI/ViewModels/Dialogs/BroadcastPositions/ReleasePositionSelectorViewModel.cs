/*
 * Collects the date, start time and duration for a new custom release of the named broadcast. Each
 * setter raises a change notification only when its value actually changes. The title embeds the
 * broadcast name, the select button shows the Create resource text, and selection is allowed only
 * for durations longer than one second.
 */
using System;
using GarlaNia.UI.Properties;
using CommonUtils.Annotations;
using WpfUtils.Windows.BaseViewModels.Dialogs;

namespace GarlaNia.UI.ViewModels.Dialogs.BroadcastPositions
{
	public class ReleasePositionSelectorViewModel : BaseSelectDialogViewModel
	{
		private DateTime _date;
		private TimeSpan _timeStart;
		private TimeSpan _duration;
		
		public sealed override string WindowTitle
		{
			get;
			set;
		}
		
		public DateTime Date
		{
			get => _date;
			set
			{
				if (value.Equals(_date))
					return;

				_date = value;
				OnPropertyChanged();
			}
		}

		public TimeSpan TimeStart
		{
			get => _timeStart;
			set
			{
				if (value.Equals(_timeStart))
					return;

				_timeStart = value;
				OnPropertyChanged();
			}
		}

		public TimeSpan Duration
		{
			get => _duration;
			set
			{
				if (value.Equals(_duration))
					return;

				_duration = value;
				OnPropertyChanged();
			}
		}

		public override string SelectButtonContent
		{
			get;
		} = Resources.str_Create;


		public ReleasePositionSelectorViewModel([NotNull] string broadcast_name, DateTime date, TimeSpan time_start, TimeSpan duration)
			: base(false)
		{
			Date = date;
			TimeStart = time_start;
			Duration = duration;

			// broadcast_name is passed as the only argument to the resource format string.
			WindowTitle = string.Format( Resources.str_CreateCustomReleaseForBroadcast0, broadcast_name );
		}


		protected override bool CanSelectClick()
		{
			// The comparison is strict. Exactly 1 second, zero or a negative duration is rejected,
			// while 1.5 seconds is accepted.
			return Duration.TotalSeconds > 1;
		}
	}
}
