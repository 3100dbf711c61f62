/*
 * Declares service contracts with no implementations: storage of per-user SMS numbers, a plain
 * string list of SMS phone numbers, get-and-save pairs for two SMS setting objects, loading and
 * batch-updating accounts, and access to WordPress. The five WordPress custom-field services share
 * one shape: each takes a WordPressConfig and a DateTime and returns WordPressCustomField entries.
 * Some members return Task and others do not, so callers must await only the asynchronous ones.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using PELDEBEX.ServerCluster.Object;
using PELDEBEX.ServerCluster.Sync.WordPress;

namespace PELDEBEX.ServerCluster.Module
{
    public interface IUserSMSNumberService
    {
        UserSMSNumber Get(Guid id);

        Task<IList<UserSMSNumber>> LoadAllByUserId(Guid userId);

        void SaveOrUpdate(UserSMSNumber userSMSNumber);

        void Delete(Guid id);
    }

    public interface ISMSPhoneNumberService
    {
        Task<IList<string>> LoadAll();
    }

    public class InfoFloSMSSetting
    {
    }

    public class SMSSetting
    {
    }

    public interface IInfoFloSMSSettingService
    {
        Task<InfoFloSMSSetting> Get();

        Task SaveOrUpdate(InfoFloSMSSetting infoFloSMSSetting);
    }

    public interface ISMSSettingService
    {
        Task<SMSSetting> Get();

        Task SaveOrUpdate(SMSSetting smsSetting);
    }

    public interface IAccountAggregateService
    {
        IList<AccountBase> LoadAll(Guid userId, bool returnAll);

        /// <summary>
        /// The bag's UpdatedItems holds only items passed to its Update method, not the list given
        /// to its constructor, so a bag with no Update calls carries nothing.
        /// </summary>
        Task Update(UpdateBag<AccountBase> updateBag);
    }

    public interface IWordPressConfigService
    {
        WordPressAccount Get();

        void SaveOrUpdate(WordPressAccount account);
    }

    public interface IWordPressApiService
    {
        string GetForm(WordPressConfig wordPressConfig, int formId);
    }

    public interface IWordPressCompanyCustomFieldService
    {
        IList<WordPressCustomField> LoadAll(WordPressConfig wordPressConfig, DateTime since);
    }

    public interface IWordPressContactCustomFieldService
    {
        IList<WordPressCustomField> LoadAll(WordPressConfig wordPressConfig, DateTime since);
    }

    public interface IWordPressProjectCustomFieldService
    {
        IList<WordPressCustomField> LoadAll(WordPressConfig wordPressConfig, DateTime since);
    }

    public interface IWordPressTaskCustomFieldService
    {
        IList<WordPressCustomField> LoadAll(WordPressConfig wordPressConfig, DateTime since);
    }

    public interface IWordPressOpportunityCustomFieldService
    {
        IList<WordPressCustomField> LoadAll(WordPressConfig wordPressConfig, DateTime since);
    }
}
