/*
 * Stores designer extender property values for objects of type T, with one inner dictionary per
 * extended object keyed by an arbitrary property key. Derived providers read and write through
 * GetProperty and SetProperty, and a single lock guards both.
 */
namespace DeviceManagement {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    public abstract class ExtenderProvider<T> : IExtenderProvider
        where T : class {
        private readonly IDictionary<T, IDictionary<object, object>> extendees =
            new Dictionary<T, IDictionary<object, object>>();

        private readonly object syncObject = new object();

        protected ExtenderProvider() {
        }

        /// <summary>
        /// Accepts any object that is a T, including derived types; null yields false.
        /// </summary>
        bool IExtenderProvider.CanExtend(object extendee) {
            return extendee as T != null;
        }

        /// <summary>
        /// Returns default(TResult), for example false for bool, when the object or key was never
        /// set; a stored value of another type makes the cast throw InvalidCastException.
        /// </summary>
        protected virtual TResult GetProperty<TResult>(T extendee, object extenderProperty) {
            if (extendee == null) {
                throw new ArgumentNullException("extendee");
            }

            if (extenderProperty == null) {
                throw new ArgumentNullException("extenderProperty");
            }

            lock (syncObject) {
                if (extendees.ContainsKey(extendee) &&
                    extendees[extendee].ContainsKey(extenderProperty)) {
                    return (TResult) extendees[extendee][extenderProperty];
                }
            }

            return default (TResult);
        }

        protected virtual void SetProperty(T extendee, object extenderProperty, object value) {
            if (extendee == null) {
                throw new ArgumentNullException("extendee");
            }

            if (extenderProperty == null) {
                throw new ArgumentNullException("extenderProperty");
            }

            lock (syncObject) {
                // Creates the inner dictionary on first write; an existing value for the same key
                // is overwritten.
                if (!extendees.ContainsKey(extendee)) {
                    extendees[extendee] = new Dictionary<object, object>();
                }

                extendees[extendee][extenderProperty] = value;
            }
        }
    }
}
