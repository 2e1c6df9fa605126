using System;

namespace RendaDex.Media.Model.DB
{
    /// <summary>
    /// Data exchange log (a row of the DataExchangeLog table): a finished exchange record and when it was logged.
    /// </summary>
    public class DataExchangeLogModel : DataExchangeModel
    {
        public DateTime LogTime { get; set; }

        /// <summary>Copies the record; LogTime is the time of the copy.</summary>
        public DataExchangeLogModel(DataExchangeModel model)
        {
            Id = model.Id;
            TargetId = model.TargetId;
            Category = model.Category;
            Type = model.Type;
            InTime = model.InTime;
            State = model.State;
            OutTime = model.OutTime;
            Content = model.Content;
            LogTime = DateTime.Now;
        }
    }
}
