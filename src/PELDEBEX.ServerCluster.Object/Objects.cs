using System;
using System.Collections.Generic;

namespace PELDEBEX.ServerCluster.Object
{
    public class UserSMSNumber
    {
        public Guid Id { get; set; }
    }

    public abstract class AccountBase
    {
        public bool Enabled { get; set; }
    }

    /// <summary>
    /// Carries the items of a list that were changed to the service that stores them.
    /// </summary>
    public class UpdateBag<T>
    {
        public UpdateBag(IList<T> items)
        {
        }

        public IList<T> UpdatedItems { get; } = new List<T>();

        public void Update(T item)
        {
            UpdatedItems.Add(item);
        }
    }
}
