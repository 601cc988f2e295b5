using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace DeviceManagement
{
    /// <summary>
    /// Defines a base implementation for the <see cref="T:System.ComponentModel.IExtenderProvider"/> interface.
    /// </summary>
    /// <typeparam name="T">The control type.</typeparam>
    public abstract class ExtenderProvider<T> : IExtenderProvider 
        where T : class
    {
        private readonly object _syncObject = new object();
        /// <summary>
        /// A two-level map from extendee to property key to value. Keys use default equality, so
        /// property keys are shared static object instances compared by reference. Entries are only
        /// added or overwritten here.
        /// </summary>
        private readonly IDictionary<T,IDictionary<object, object>> _extendees = new Dictionary<T, IDictionary<object, object>>();

        /// <summary>
        /// Initializes a new instance of the <see cref="ExtenderProvider{T}" /> class.
        /// </summary>
        protected ExtenderProvider() { }

        #region Implementation of IExtenderProvider

        /// <summary>
        /// Indicates whether this object can provide its extender properties to the specified object.
        /// </summary>
        /// <returns>
        /// true if this object can provide extender properties to the specified object; otherwise, false.
        /// </returns>
        /// <param name="extendee">The <see cref="T:System.Object"/> to receive the extender properties.</param>
        bool IExtenderProvider.CanExtend(object extendee)
        {
            // Accepts an instance of T or of any derived type. Null and other types are refused.
            return (extendee as T) != null;
        }
        #endregion

        /// <summary>
        /// Gets the value of the extender property for the specific control.
        /// </summary>
        /// <param name="extendee">The extendee object.</param>
        /// <param name="extenderProperty">The extender property to evaluate.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="extendee"/> is null.</para>
        /// <para>- or -</para>
        /// <para><paramref name="extenderProperty"/> is null.</para>
        /// </exception>
        protected virtual TResult GetProperty<TResult>(T extendee, object extenderProperty)
        {
            if (extendee == null)
            {
                throw new ArgumentNullException("extendee");
            }

            if (extenderProperty == null)
            {
                throw new ArgumentNullException("extenderProperty");
            }

            // The lookup and the cast run under the same lock as writes, so a reader never sees an
            // inner dictionary while it is being created.
            lock (_syncObject)
            {
                if (_extendees.ContainsKey(extendee) &&
                    _extendees[extendee].ContainsKey(extenderProperty))
                {
                    return (TResult)_extendees[extendee][extenderProperty];
                }
            }

            return default(TResult);
        }

        /// <summary>
        /// Sets the extender property with the specified value.
        /// </summary>
        /// <param name="extendee">The extendee object.</param>
        /// <param name="extenderProperty">The extender property.</param>
        /// <param name="value">The value.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="extendee"/> is null.</para>
        /// <para>- or -</para>
        /// <para><paramref name="extenderProperty"/> is null.</para>
        /// </exception>
        protected virtual void SetProperty(T extendee, object extenderProperty, object value)
        {
            if (extendee == null)
            {
                throw new ArgumentNullException("extendee");
            }

            if (extenderProperty == null)
            {
                throw new ArgumentNullException("extenderProperty");
            }

            IDictionary<object, object> extenderProperties;

            lock (_syncObject)
            {
                if (!_extendees.ContainsKey(extendee))
                {
                    _extendees[extendee] =
                        new Dictionary<object, object>();
                }

                extenderProperties = _extendees[extendee];
                extenderProperties[extenderProperty] = value;
            }
        }
    }
}
