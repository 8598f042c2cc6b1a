/*
 * Holds the fields shared by template and release positions: broadcast link, network, date, start
 * time and duration. Each field except Id is set through SetProperty.
 */
using System;
using CommonUtils.ModelProviders;
using D23API.Broadcasts.Models;

namespace GarlaNia.Model.Models.Positions
{
    /// <summary>
    /// Общая часть позиций шаблона и выпуска
    /// </summary>
    public abstract class BroadcastPosition : BaseModel, IBroadcastPosition
    {
        private int _broadcastId;
        private IBroadcast _broadcast;
        private int _networkId;
        private DateTime _date;
        private TimeSpan _timeStart;
        private TimeSpan _duration;

        /// <summary>
        /// Id is a plain property, not set through SetProperty; the manager assigns it when
        /// inserting a row.
        /// </summary>
        public int Id { get; set; }

        public int BroadcastId
        {
            get => _broadcastId;
            set => SetProperty(ref _broadcastId, value);
        }

        /// <summary>
        /// Holds the shared cached Broadcast instance; BroadcastId is kept separately and may
        /// differ until saving.
        /// </summary>
        public IBroadcast Broadcast
        {
            get => _broadcast;
            set => SetProperty(ref _broadcast, value);
        }

        public int NetworkId
        {
            get => _networkId;
            set => SetProperty(ref _networkId, value);
        }

        public DateTime Date
        {
            get => _date;
            set => SetProperty(ref _date, value);
        }

        public TimeSpan TimeStart
        {
            get => _timeStart;
            set => SetProperty(ref _timeStart, value);
        }

        public TimeSpan Duration
        {
            get => _duration;
            set => SetProperty(ref _duration, value);
        }
    }
}
