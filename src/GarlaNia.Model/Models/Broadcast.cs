/*
 * Models one broadcast, with a default duration, color, optional network and a soft-delete flag.
 * Every property except Id is set through BaseModel's SetProperty, and Clone builds a copy through
 * UpdateModel.
 */
using System;
using GarlaNia.Model.ModelExtensions;
using CommonUtils.ModelProviders;
using D23API.Broadcasts.Models;

namespace GarlaNia.Model.Models
{
    public class Broadcast : BaseModel, IBroadcast
    {
        private string _name;
        private string _description;
        private TimeSpan _durationDefault;
        private int? _color;
        private int? _networkId;
        private int _deleted;

        public Broadcast()
        {
        }

        public Broadcast(int id)
        {
            Id = id;
        }

        /// <summary>
        /// Unlike the other properties, Id does not go through SetProperty.
        /// </summary>
        public int Id { get; set; }

        public string Name
        {
            get => _name;
            set => SetProperty(ref _name, value);
        }

        public string Description
        {
            get => _description;
            set => SetProperty(ref _description, value);
        }

        public TimeSpan DurationDefault
        {
            get => _durationDefault;
            set => SetProperty(ref _durationDefault, value);
        }

        public int? Color
        {
            get => _color;
            set => SetProperty(ref _color, value);
        }

        /// <summary>
        /// A null network means the broadcast belongs to every network when the manager filters by
        /// network.
        /// </summary>
        public int? NetworkId
        {
            get => _networkId;
            set => SetProperty(ref _networkId, value);
        }

        /// <summary>
        /// 1 - передача удалена (мягкое удаление)
        /// </summary>
        public int Deleted
        {
            get => _deleted;
            set => SetProperty(ref _deleted, value);
        }

        public IBroadcast Clone()
        {
            // UpdateModel copies fields and model state but not Id, so the id is passed to the
            // constructor.
            return new Broadcast(Id).UpdateModel(this);
        }
    }
}
