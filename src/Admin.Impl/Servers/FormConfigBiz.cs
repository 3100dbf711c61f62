/*
 * Exposes form configuration reads, saves, updates and deletes to remote callers, keyed by Guid.
 * Each call goes straight to the store passed to the constructor.
 */
using System;
using System.Collections.Generic;
using PELDEBEX.ServerCluster.Admin.Interface.Servers;
using PELDEBEX.ServerCluster.Server;
using PELDEBEX.ServerCluster.Server.Config;

namespace PELDEBEX.ServerCluster.Admin.Impl.Servers
{
    /// <summary>
    /// FormConfigBiz
    /// </summary>
    public class FormConfigBiz : MarshalByRefObject, IFormConfigBiz
    {
        #region Private Member

        private readonly IFormConfigDao m_formConfigDao;

        #endregion

        #region Constructor

        public FormConfigBiz(IFormConfigDao formConfigDao)
        {
            // Every member uses this store without a null check, so the constructor needs a
            // non-null store.
            m_formConfigDao = formConfigDao;
        }

        #endregion

        public FormConfig Get(Guid id)
        {
            return m_formConfigDao.Get(id);
        }

        public void Save(FormConfig formConfig)
        {
            m_formConfigDao.Save(formConfig);
        }

        public void Update(FormConfig formConfig)
        {
            m_formConfigDao.Update(formConfig);
        }

        public IList<FormConfig> LoadAll()
        {
            return m_formConfigDao.LoadAll();

        }

        public void Delete(Guid id)
        {
            m_formConfigDao.Delete(id);
        }

        /// <summary>
        /// Returning null gives an unlimited remoting lease, so the object is not released while
        /// idle.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
