using System;
using BMS.VistaIntegration.Data;
using BMS.VistaIntegration.LogCheckers;

namespace BMS.VistaWorker2.Writer
{
    /// <summary>
    /// Stores one kind of entity in the back end.
    /// </summary>
    public interface IEntityWriter<T> : IDisposable where T : Entity
    {
        ILogChecker LogChecker { get; set; }

        /// <summary>
        /// Stores the entity unless the LogChecker finds it stored already.
        /// </summary>
        void Insert(T entity);

        /// <summary>
        /// Stores the entity in place of the one with its IEN.
        /// </summary>
        void Update(T entity);
    }
}
