/*
 * Checks that the WordPress forms named in a WordPressConfig contain the fields the sync code
 * expects, and builds a readable report of the results. VerifyAll goes through each non-zero form
 * id in a fixed order and sends it to Verify or, for the five custom-field form types, to
 * VerifyCustomField. Both load the form's fields through GetFields, then run VerifySWFormFieldKey
 * to find duplicate labels and VerifyAliasOrLabel to find the required labels that GetSimpleData
 * lists. VerifyCustomField also compares each system custom-field definition with its WordPress
 * counterpart in VerifyCustomFieldItem. Labels are lowercased on both sides, so plain equality
 * ignores case, and exceptions raised while checking a form become failed VerifyItem results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Microsoft.Extensions.Logging;
using PELDEBEX.ServerCluster.Admin.Interface;
using PELDEBEX.ServerCluster.Admin.Interface.Servers;
using PELDEBEX.ServerCluster.Extension;
using PELDEBEX.ServerCluster.MetaData;
using PELDEBEX.ServerCluster.Module;
using PELDEBEX.ServerCluster.Sync.WordPress;
using PELDEBEX.Utils.Common;
using PELDEBEX.Utils.Json;

namespace PELDEBEX.ServerCluster.Admin.Impl.Servers
{
    /// <summary>
    /// InfoFloMobileVerifyBiz Biz 实现类
    /// </summary>
    public class InfoFloMobileVerifyBiz : MarshalByRefObject, IInfoFloMobileVerifyBiz
    {
        /// <summary>
        /// One logger is shared by all instances and created for the declaring type found by
        /// reflection. Only the exceptions caught in Verify and VerifyCustomField are written to
        /// it.
        /// </summary>
        private static readonly ILogger logger = AppLogger.CreateLogger(MethodBase.GetCurrentMethod()?.DeclaringType);
        /// <summary>
        /// Supplies the raw form JSON read by GetFields, so every check that loads a form's fields
        /// goes through this service.
        /// </summary>
        private readonly IWordPressApiService wordPressApiService;
        /// <summary>
        /// Each of the five custom-field services loads the WordPress-side definitions for one
        /// entity. VerifyCustomField picks the service that matches the form type and pairs it with
        /// the system metadata for the same entity.
        /// </summary>
        private readonly IWordPressCompanyCustomFieldService wordPressCompanyCustomFieldService;
        /// <summary>
        /// Used only when VerifyCustomField gets FormType.ContactCustomField.
        /// </summary>
        private readonly IWordPressContactCustomFieldService wordPressContactCustomFieldService;
        /// <summary>
        /// Used only when VerifyCustomField gets FormType.OpportunityCustomField.
        /// </summary>
        private readonly IWordPressOpportunityCustomFieldService wordPressOpportunityCustomFieldService;
        /// <summary>
        /// Used only when VerifyCustomField gets FormType.ProjectCustomField.
        /// </summary>
        private readonly IWordPressProjectCustomFieldService wordPressProjectCustomFieldService;
        /// <summary>
        /// Used only when VerifyCustomField gets FormType.TaskCustomField.
        /// </summary>
        private readonly IWordPressTaskCustomFieldService wordPressTaskCustomFieldService;

        /// <inheritdoc />
        public InfoFloMobileVerifyBiz(
            IWordPressCompanyCustomFieldService wordPressCompanyCustomFieldService,
            IWordPressContactCustomFieldService wordPressContactCustomFieldService,
            IWordPressProjectCustomFieldService wordPressProjectCustomFieldService,
            IWordPressTaskCustomFieldService wordPressTaskCustomFieldService,
            IWordPressOpportunityCustomFieldService wordPressOpportunityCustomFieldService,
            IWordPressApiService wordPressApiService)
        {
            // Dependencies are stored as given and nothing here checks them. A null service shows
            // up only later, as an exception inside Verify or VerifyCustomField that is caught and
            // turned into a failed VerifyItem.
            this.wordPressCompanyCustomFieldService = wordPressCompanyCustomFieldService;
            this.wordPressContactCustomFieldService = wordPressContactCustomFieldService;
            this.wordPressProjectCustomFieldService = wordPressProjectCustomFieldService;
            this.wordPressTaskCustomFieldService = wordPressTaskCustomFieldService;
            this.wordPressOpportunityCustomFieldService = wordPressOpportunityCustomFieldService;
            this.wordPressApiService = wordPressApiService;
        }
        #region 自定义方法

        #region 验证

        /// <summary>
        /// Runs one check per configured form and gathers the results into a single VerifyResponse.
        /// A form id of 0 means that form is skipped: its Valid flag keeps the default from
        /// VerifyResponse, and nothing about it goes into the message. For each form that is
        /// checked, a header line, the item's message and a blank line are appended, so the report
        /// follows the order of the if blocks below. Forms are checked one after another, and each
        /// one makes its own API call.
        /// </summary>
        public VerifyResponse VerifyAll(WordPressConfig wordPressConfig)
        {
            // Collects the whole report across all forms; it becomes verifyResponse.Message at the
            // end.
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("开始验证！");
            sb.AppendLine();

            // Each per-form flag is assigned only when its form is checked, so flags for skipped
            // forms keep their defaults.
            VerifyResponse verifyResponse = new VerifyResponse();
            // Every block below has the same shape: skip on id 0, otherwise run the check, copy
            // Valid into the matching flag and append the message. Example: UserFormId = 5 runs
            // Verify(config, 5, FormType.User) and sets ValidUser from the result.
            if (wordPressConfig.UserFormId != 0)
            {
                sb.AppendLine("开始验证 User");
                // Verify catches its own exceptions, so a failing User form produces a failed item
                // and does not stop the later checks.
                VerifyItem verifyItem = this.Verify(wordPressConfig, wordPressConfig.UserFormId, FormType.User);
                verifyResponse.ValidUser = verifyItem.Valid;
                sb.AppendLine(verifyItem.Message);
                sb.AppendLine();
            }

            if (wordPressConfig.CategoryFormId != 0)
            {
                sb.AppendLine("开始验证 Category");
                VerifyItem verifyItem = this.Verify(wordPressConfig, wordPressConfig.CategoryFormId, FormType.Category);
                verifyResponse.ValidCategory = verifyItem.Valid;
                sb.AppendLine(verifyItem.Message);
                sb.AppendLine();
            }

            if (wordPressConfig.CompanyFormId != 0)
            {
                sb.AppendLine("开始验证 Company");
                VerifyItem verifyItem = this.Verify(wordPressConfig, wordPressConfig.CompanyFormId, FormType.Company);
                verifyResponse.ValidCompany = verifyItem.Valid;
                sb.AppendLine(verifyItem.Message);
                sb.AppendLine();
            }

            // Custom-field forms go through VerifyCustomField instead of Verify, so the system
            // custom-field definitions are compared as well. The same applies to the Contact,
            // Project, Task and Opportunity custom-field ids further down.
            if (wordPressConfig.CompanyCustomFieldFormId != 0)
            {
                sb.AppendLine("开始验证 CompanyCustomField");
                VerifyItem verifyItem = this.VerifyCustomField(wordPressConfig, wordPressConfig.CompanyCustomFieldFormId,
                    FormType.CompanyCustomField);
                verifyResponse.ValidCompanyCustomField = verifyItem.Valid;
                sb.AppendLine(verifyItem.Message);
                sb.AppendLine();
            }

            if (wordPressConfig.ContactFormId != 0)
            {
                sb.AppendLine("开始验证 Contact");
                VerifyItem verifyItem = this.Verify(wordPressConfig, wordPressConfig.ContactFormId, FormType.Contact);
                verifyResponse.ValidContact = verifyItem.Valid;
                sb.AppendLine(verifyItem.Message);
                sb.AppendLine();
            }

            // Uses the contact path in VerifyCustomField: ContactMetas on the system side and the
            // contact custom-field service on the WordPress side.
            if (wordPressConfig.ContactCustomFieldFormId != 0)
            {
                sb.AppendLine("开始验证 ContactCustomField");
                VerifyItem verifyItem = this.VerifyCustomField(wordPressConfig, wordPressConfig.ContactCustomFieldFormId,
                    FormType.ContactCustomField);
                verifyResponse.ValidContactCustomField = verifyItem.Valid;
                sb.AppendLine(verifyItem.Message);
                sb.AppendLine();
            }

            // Link forms such as ContactToCategory are checked only for their two form-id labels,
            // as listed in GetSimpleData.
            if (wordPressConfig.ContactToCategoryFormId != 0)
            {
                sb.AppendLine("开始验证 ContactToCategory");
                VerifyItem verifyItem = this.Verify(wordPressConfig, wordPressConfig.ContactToCategoryFormId, FormType.ContactToCategory);
                verifyResponse.ValidContactToCategory = verifyItem.Valid;
                sb.AppendLine(verifyItem.Message);
                sb.AppendLine();
            }

            if (wordPressConfig.CompanyToCategoryFormId != 0)
            {
                sb.AppendLine("开始验证 CompanyToCategory");
                VerifyItem verifyItem = this.Verify(wordPressConfig, wordPressConfig.CompanyToCategoryFormId, FormType.CompanyToCategory);
                verifyResponse.ValidCompanyToCategory = verifyItem.Valid;
                sb.AppendLine(verifyItem.Message);
                sb.AppendLine();
            }

            if (wordPressConfig.ContactToCompanyFormId != 0)
            {
                sb.AppendLine("开始验证 ContactToCompany");
                VerifyItem verifyItem = this.Verify(wordPressConfig, wordPressConfig.ContactToCompanyFormId, FormType.ContactToCompany);
                verifyResponse.ValidContactToCompany = verifyItem.Valid;
                sb.AppendLine(verifyItem.Message);
                sb.AppendLine();
            }

            // Project is checked with Verify; its custom fields are handled separately by the
            // ProjectCustomField block that follows.
            if (wordPressConfig.ProjectFormId != 0)
            {
                sb.AppendLine("开始验证 Project");
                VerifyItem verifyItem = this.Verify(wordPressConfig, wordPressConfig.ProjectFormId, FormType.Project);
                verifyResponse.ValidProject = verifyItem.Valid;
                sb.AppendLine(verifyItem.Message);
                sb.AppendLine();
            }

            // Uses ProjectMetas and the project custom-field service in VerifyCustomField.
            if (wordPressConfig.ProjectCustomFieldFormId != 0)
            {
                sb.AppendLine("开始验证 ProjectCustomField");
                VerifyItem verifyItem = this.VerifyCustomField(wordPressConfig, wordPressConfig.ProjectCustomFieldFormId,
                    FormType.ProjectCustomField);
                verifyResponse.ValidProjectCustomField = verifyItem.Valid;
                sb.AppendLine(verifyItem.Message);
                sb.AppendLine();
            }

            // ProjectType, ProjectStatus and ProjectPriority are small lookup forms with short
            // label lists in GetSimpleData.
            if (wordPressConfig.ProjectTypeFormId != 0)
            {
                sb.AppendLine("开始验证 ProjectType");
                VerifyItem verifyItem = this.Verify(wordPressConfig, wordPressConfig.ProjectTypeFormId, FormType.ProjectType);
                verifyResponse.ValidProjectType = verifyItem.Valid;
                sb.AppendLine(verifyItem.Message);
                sb.AppendLine();
            }

            if (wordPressConfig.ProjectStatusFormId != 0)
            {
                sb.AppendLine("开始验证 ProjectStatus");
                VerifyItem verifyItem = this.Verify(wordPressConfig, wordPressConfig.ProjectStatusFormId, FormType.ProjectStatus);
                verifyResponse.ValidProjectStatus = verifyItem.Valid;
                sb.AppendLine(verifyItem.Message);
                sb.AppendLine();
            }

            if (wordPressConfig.ProjectPriorityFormId != 0)
            {
                sb.AppendLine("开始验证 ProjectPriority");
                VerifyItem verifyItem = this.Verify(wordPressConfig, wordPressConfig.ProjectPriorityFormId, FormType.ProjectPriority);
                verifyResponse.ValidProjectPriority = verifyItem.Valid;
                sb.AppendLine(verifyItem.Message);
                sb.AppendLine();
            }

            if (wordPressConfig.ProjectToCategoryFormId != 0)
            {
                sb.AppendLine("开始验证 ProjectToCategory");
                VerifyItem verifyItem = this.Verify(wordPressConfig, wordPressConfig.ProjectToCategoryFormId, FormType.ProjectToCategory);
                verifyResponse.ValidProjectToCategory = verifyItem.Valid;
                sb.AppendLine(verifyItem.Message);
                sb.AppendLine();
            }

            if (wordPressConfig.CompanyToProjectFormId != 0)
            {
                sb.AppendLine("开始验证 CompanyToProject");
                VerifyItem verifyItem = this.Verify(wordPressConfig, wordPressConfig.CompanyToProjectFormId, FormType.CompanyToProject);
                verifyResponse.ValidCompanyToProject = verifyItem.Valid;
                sb.AppendLine(verifyItem.Message);
                sb.AppendLine();
            }

            if (wordPressConfig.ContactToProjectFormId != 0)
            {
                sb.AppendLine("开始验证 ContactToProject");
                VerifyItem verifyItem = this.Verify(wordPressConfig, wordPressConfig.ContactToProjectFormId, FormType.ContactToProject);
                verifyResponse.ValidContactToProject = verifyItem.Valid;
                sb.AppendLine(verifyItem.Message);
                sb.AppendLine();
            }

            // Invoice and Estimate share one required-label list in GetSimpleData; only Invoice
            // also requires Paid Date.
            if (wordPressConfig.InvoiceFormId != 0)
            {
                sb.AppendLine("开始验证 Invoice");
                VerifyItem verifyItem = this.Verify(wordPressConfig, wordPressConfig.InvoiceFormId, FormType.Invoice);
                verifyResponse.ValidInvoice = verifyItem.Valid;
                sb.AppendLine(verifyItem.Message);
                sb.AppendLine();
            }

            if (wordPressConfig.EstimateFormId != 0)
            {
                sb.AppendLine("开始验证 Estimate");
                VerifyItem verifyItem = this.Verify(wordPressConfig, wordPressConfig.EstimateFormId, FormType.Estimate);
                verifyResponse.ValidEstimate = verifyItem.Valid;
                sb.AppendLine(verifyItem.Message);
                sb.AppendLine();
            }

            // Waybill is checked against the longest required-label list in GetSimpleData.
            if (wordPressConfig.WaybillFormId != 0)
            {
                sb.AppendLine("开始验证 Waybill");
                VerifyItem verifyItem = this.Verify(wordPressConfig, wordPressConfig.WaybillFormId, FormType.Waybill);
                verifyResponse.ValidWaybill = verifyItem.Valid;
                sb.AppendLine(verifyItem.Message);
                sb.AppendLine();
            }

            if (wordPressConfig.WaybillServiceTypeFormId != 0)
            {
                sb.AppendLine("开始验证 WaybillServiceType");
                VerifyItem verifyItem = this.Verify(wordPressConfig, wordPressConfig.WaybillServiceTypeFormId, FormType.WaybillServiceType);
                verifyResponse.ValidWaybillServiceType = verifyItem.Valid;
                sb.AppendLine(verifyItem.Message);
                sb.AppendLine();
            }

            if (wordPressConfig.WaybillPackageTypeFormId != 0)
            {
                sb.AppendLine("开始验证 WaybillPackageType");
                VerifyItem verifyItem = this.Verify(wordPressConfig, wordPressConfig.WaybillPackageTypeFormId, FormType.WaybillPackageType);
                verifyResponse.ValidWaybillPackageType = verifyItem.Valid;
                sb.AppendLine(verifyItem.Message);
                sb.AppendLine();
            }

            if (wordPressConfig.WaybillStatusFormId != 0)
            {
                sb.AppendLine("开始验证 WaybillStatus");
                VerifyItem verifyItem = this.Verify(wordPressConfig, wordPressConfig.WaybillStatusFormId, FormType.WaybillStatus);
                verifyResponse.ValidWaybillStatus = verifyItem.Valid;
                sb.AppendLine(verifyItem.Message);
                sb.AppendLine();
            }

            if (wordPressConfig.WaybillDiscountFormId != 0)
            {
                sb.AppendLine("开始验证 WaybillDiscount");
                VerifyItem verifyItem = this.Verify(wordPressConfig, wordPressConfig.WaybillDiscountFormId, FormType.WaybillDiscount);
                verifyResponse.ValidWaybillDiscount = verifyItem.Valid;
                sb.AppendLine(verifyItem.Message);
                sb.AppendLine();
            }

            if (wordPressConfig.WaybillToCompanyFormId != 0)
            {
                sb.AppendLine("开始验证 WaybillToCompany");
                VerifyItem verifyItem = this.Verify(wordPressConfig, wordPressConfig.WaybillToCompanyFormId, FormType.WaybillToCompany);
                verifyResponse.ValidWaybillToCompany = verifyItem.Valid;
                sb.AppendLine(verifyItem.Message);
                sb.AppendLine();
            }

            if (wordPressConfig.WaybillToContactFormId != 0)
            {
                sb.AppendLine("开始验证 WaybillToContact");
                VerifyItem verifyItem = this.Verify(wordPressConfig, wordPressConfig.WaybillToContactFormId, FormType.WaybillToContact);
                verifyResponse.ValidWaybillToContact = verifyItem.Valid;
                sb.AppendLine(verifyItem.Message);
                sb.AppendLine();
            }

            // Task is checked with Verify; its custom fields get their own block right after.
            if (wordPressConfig.TaskFormId != 0)
            {
                sb.AppendLine("开始验证 Task");
                VerifyItem verifyItem = this.Verify(wordPressConfig, wordPressConfig.TaskFormId, FormType.Task);
                verifyResponse.ValidTask = verifyItem.Valid;
                sb.AppendLine(verifyItem.Message);
                sb.AppendLine();
            }

            // Uses TaskMetas and the task custom-field service in VerifyCustomField.
            if (wordPressConfig.TaskCustomFieldFormId != 0)
            {
                sb.AppendLine("开始验证 TaskCustomField");
                VerifyItem verifyItem = this.VerifyCustomField(wordPressConfig, wordPressConfig.TaskCustomFieldFormId,
                    FormType.TaskCustomField);
                verifyResponse.ValidTaskCustomField = verifyItem.Valid;
                sb.AppendLine(verifyItem.Message);
                sb.AppendLine();
            }

            if (wordPressConfig.TaskPriorityFormId != 0)
            {
                sb.AppendLine("开始验证 TaskPriority");
                VerifyItem verifyItem = this.Verify(wordPressConfig, wordPressConfig.TaskPriorityFormId, FormType.TaskPriority);
                verifyResponse.ValidTaskPriority = verifyItem.Valid;
                sb.AppendLine(verifyItem.Message);
                sb.AppendLine();
            }

            if (wordPressConfig.TaskStatusFormId != 0)
            {
                sb.AppendLine("开始验证 TaskStatus");
                VerifyItem verifyItem = this.Verify(wordPressConfig, wordPressConfig.TaskStatusFormId, FormType.TaskStatus);
                verifyResponse.ValidTaskStatus = verifyItem.Valid;
                sb.AppendLine(verifyItem.Message);
                sb.AppendLine();
            }

            if (wordPressConfig.TaskTypeFormId != 0)
            {
                sb.AppendLine("开始验证 TaskType");
                VerifyItem verifyItem = this.Verify(wordPressConfig, wordPressConfig.TaskTypeFormId, FormType.TaskType);
                verifyResponse.ValidTaskType = verifyItem.Valid;
                sb.AppendLine(verifyItem.Message);
                sb.AppendLine();
            }

            if (wordPressConfig.TaskToCompanyFormId != 0)
            {
                sb.AppendLine("开始验证 TaskToCompany");
                VerifyItem verifyItem = this.Verify(wordPressConfig, wordPressConfig.TaskToCompanyFormId, FormType.TaskToCompany);
                verifyResponse.ValidTaskToCompany = verifyItem.Valid;
                sb.AppendLine(verifyItem.Message);
                sb.AppendLine();
            }

            if (wordPressConfig.TaskToContactFormId != 0)
            {
                sb.AppendLine("开始验证 TaskToContact");
                VerifyItem verifyItem = this.Verify(wordPressConfig, wordPressConfig.TaskToContactFormId, FormType.TaskToContact);
                verifyResponse.ValidTaskToContact = verifyItem.Valid;
                sb.AppendLine(verifyItem.Message);
                sb.AppendLine();
            }

            if (wordPressConfig.TaskToProjectFormId != 0)
            {
                sb.AppendLine("开始验证 TaskToProject");
                VerifyItem verifyItem = this.Verify(wordPressConfig, wordPressConfig.TaskToProjectFormId, FormType.TaskToProject);
                verifyResponse.ValidTaskToProject = verifyItem.Valid;
                sb.AppendLine(verifyItem.Message);
                sb.AppendLine();
            }

            // Opportunity and its related forms follow, in the same order as they appear in
            // FormType.
            if (wordPressConfig.OpportunityFormId != 0)
            {
                sb.AppendLine("开始验证 Opportunity");
                VerifyItem verifyItem = this.Verify(wordPressConfig, wordPressConfig.OpportunityFormId, FormType.Opportunity);
                verifyResponse.ValidOpportunity = verifyItem.Valid;
                sb.AppendLine(verifyItem.Message);
                sb.AppendLine();
            }

            // Uses OpportunityMetas and the opportunity custom-field service in VerifyCustomField.
            if (wordPressConfig.OpportunityCustomFieldFormId != 0)
            {
                sb.AppendLine("开始验证 OpportunityCustomField");
                VerifyItem verifyItem = this.VerifyCustomField(wordPressConfig, wordPressConfig.OpportunityCustomFieldFormId,
                    FormType.OpportunityCustomField);
                verifyResponse.ValidOpportunityCustomField = verifyItem.Valid;
                sb.AppendLine(verifyItem.Message);
                sb.AppendLine();
            }

            if (wordPressConfig.OpportunityStageFormId != 0)
            {
                sb.AppendLine("开始验证 OpportunityStage");
                VerifyItem verifyItem = this.Verify(wordPressConfig, wordPressConfig.OpportunityStageFormId, FormType.OpportunityStage);
                verifyResponse.ValidOpportunityStage = verifyItem.Valid;
                sb.AppendLine(verifyItem.Message);
                sb.AppendLine();
            }

            if (wordPressConfig.OpportunityTypeFormId != 0)
            {
                sb.AppendLine("开始验证 OpportunityType");
                VerifyItem verifyItem = this.Verify(wordPressConfig, wordPressConfig.OpportunityTypeFormId, FormType.OpportunityType);
                verifyResponse.ValidOpportunityType = verifyItem.Valid;
                sb.AppendLine(verifyItem.Message);
                sb.AppendLine();
            }

            if (wordPressConfig.OpportunityToCompanyFormId != 0)
            {
                sb.AppendLine("开始验证 OpportunityToCompany");
                VerifyItem verifyItem = this.Verify(wordPressConfig, wordPressConfig.OpportunityToCompanyFormId, FormType.OpportunityToCompany);
                verifyResponse.ValidOpportunityToCompany = verifyItem.Valid;
                sb.AppendLine(verifyItem.Message);
                sb.AppendLine();
            }

            if (wordPressConfig.OpportunityToContactFormId != 0)
            {
                sb.AppendLine("开始验证 OpportunityToContact");
                VerifyItem verifyItem = this.Verify(wordPressConfig, wordPressConfig.OpportunityToContactFormId, FormType.OpportunityToContact);
                verifyResponse.ValidOpportunityToContact = verifyItem.Valid;
                sb.AppendLine(verifyItem.Message);
                sb.AppendLine();
            }

            if (wordPressConfig.OpportunityToProjectFormId != 0)
            {
                sb.AppendLine("开始验证 OpportunityToProject");
                VerifyItem verifyItem = this.Verify(wordPressConfig, wordPressConfig.OpportunityToProjectFormId, FormType.OpportunityToProject);
                verifyResponse.ValidOpportunityToProject = verifyItem.Valid;
                sb.AppendLine(verifyItem.Message);
                sb.AppendLine();
            }

            if (wordPressConfig.OpportunityToTaskFormId != 0)
            {
                sb.AppendLine("开始验证 OpportunityToTask");
                VerifyItem verifyItem = this.Verify(wordPressConfig, wordPressConfig.OpportunityToTaskFormId, FormType.OpportunityToTask);
                verifyResponse.ValidOpportunityToTask = verifyItem.Valid;
                sb.AppendLine(verifyItem.Message);
                sb.AppendLine();
            }

            if (wordPressConfig.OpportunityToNoteFormId != 0)
            {
                sb.AppendLine("开始验证 OpportunityToNote");
                VerifyItem verifyItem = this.Verify(wordPressConfig, wordPressConfig.OpportunityToNoteFormId, FormType.OpportunityToNote);
                verifyResponse.ValidOpportunityToNote = verifyItem.Valid;
                sb.AppendLine(verifyItem.Message);
                sb.AppendLine();
            }

            // Calendar, Note and their link forms are all checked with the plain Verify path.
            if (wordPressConfig.CalendarFormId != 0)
            {
                sb.AppendLine("开始验证 Calendar");
                VerifyItem verifyItem = this.Verify(wordPressConfig, wordPressConfig.CalendarFormId, FormType.Calendar);
                verifyResponse.ValidCalendar = verifyItem.Valid;
                sb.AppendLine(verifyItem.Message);
                sb.AppendLine();
            }

            if (wordPressConfig.CalendarToCompanyFormId != 0)
            {
                sb.AppendLine("开始验证 CalendarToCompany");
                VerifyItem verifyItem = this.Verify(wordPressConfig, wordPressConfig.CalendarToCompanyFormId, FormType.CalendarToCompany);
                verifyResponse.ValidCalendarToCompany = verifyItem.Valid;
                sb.AppendLine(verifyItem.Message);
                sb.AppendLine();
            }

            if (wordPressConfig.CalendarToContactFormId != 0)
            {
                sb.AppendLine("开始验证 CalendarToContact");
                VerifyItem verifyItem = this.Verify(wordPressConfig, wordPressConfig.CalendarToContactFormId, FormType.CalendarToContact);
                verifyResponse.ValidCalendarToContact = verifyItem.Valid;
                sb.AppendLine(verifyItem.Message);
                sb.AppendLine();
            }

            if (wordPressConfig.CalendarToProjectFormId != 0)
            {
                sb.AppendLine("开始验证 CalendarToProject");
                VerifyItem verifyItem = this.Verify(wordPressConfig, wordPressConfig.CalendarToProjectFormId, FormType.CalendarToProject);
                verifyResponse.ValidCalendarToProject = verifyItem.Valid;
                sb.AppendLine(verifyItem.Message);
                sb.AppendLine();
            }

            if (wordPressConfig.NoteFormId != 0)
            {
                sb.AppendLine("开始验证 Note");
                VerifyItem verifyItem = this.Verify(wordPressConfig, wordPressConfig.NoteFormId, FormType.Note);
                verifyResponse.ValidNote = verifyItem.Valid;
                sb.AppendLine(verifyItem.Message);
                sb.AppendLine();
            }

            if (wordPressConfig.NoteTypeFormId != 0)
            {
                sb.AppendLine("开始验证 NoteType");
                VerifyItem verifyItem = this.Verify(wordPressConfig, wordPressConfig.NoteTypeFormId, FormType.NoteType);
                verifyResponse.ValidNoteType = verifyItem.Valid;
                sb.AppendLine(verifyItem.Message);
                sb.AppendLine();
            }

            if (wordPressConfig.NoteToCategoryFormId != 0)
            {
                sb.AppendLine("开始验证 NoteToCategory");
                VerifyItem verifyItem = this.Verify(wordPressConfig, wordPressConfig.NoteToCategoryFormId, FormType.NoteToCategory);
                verifyResponse.ValidNoteToCategory = verifyItem.Valid;
                sb.AppendLine(verifyItem.Message);
                sb.AppendLine();
            }

            if (wordPressConfig.NoteToCompanyFormId != 0)
            {
                sb.AppendLine("开始验证 NoteToCompany");
                VerifyItem verifyItem = this.Verify(wordPressConfig, wordPressConfig.NoteToCompanyFormId, FormType.NoteToCompany);
                verifyResponse.ValidNoteToCompany = verifyItem.Valid;
                sb.AppendLine(verifyItem.Message);
                sb.AppendLine();
            }

            if (wordPressConfig.NoteToContactFormId != 0)
            {
                sb.AppendLine("开始验证 NoteToContact");
                VerifyItem verifyItem = this.Verify(wordPressConfig, wordPressConfig.NoteToContactFormId, FormType.NoteToContact);
                verifyResponse.ValidNoteToContact = verifyItem.Valid;
                sb.AppendLine(verifyItem.Message);
                sb.AppendLine();
            }

            if (wordPressConfig.NoteToProjectFormId != 0)
            {
                sb.AppendLine("开始验证 NoteToProject");
                VerifyItem verifyItem = this.Verify(wordPressConfig, wordPressConfig.NoteToProjectFormId, FormType.NoteToProject);
                verifyResponse.ValidNoteToProject = verifyItem.Valid;
                sb.AppendLine(verifyItem.Message);
                sb.AppendLine();
            }


            // Product, Tax and Currency are checked last, each through the plain Verify path.
            if (wordPressConfig.ProductFormId != 0)
            {
                sb.AppendLine("开始验证 Product");
                VerifyItem verifyItem = this.Verify(wordPressConfig, wordPressConfig.ProductFormId, FormType.Product);
                verifyResponse.ValidProduct = verifyItem.Valid;
                sb.AppendLine(verifyItem.Message);
                sb.AppendLine();
            }

            if (wordPressConfig.TaxFormId != 0)
            {
                sb.AppendLine("开始验证 Tax");
                VerifyItem verifyItem = this.Verify(wordPressConfig, wordPressConfig.TaxFormId, FormType.Tax);
                verifyResponse.ValidTax = verifyItem.Valid;
                sb.AppendLine(verifyItem.Message);
                sb.AppendLine();
            }

            if (wordPressConfig.CurrencyFormId != 0)
            {
                sb.AppendLine("开始验证 Currency");
                VerifyItem verifyItem = this.Verify(wordPressConfig, wordPressConfig.CurrencyFormId, FormType.Currency);
                verifyResponse.ValidCurrency = verifyItem.Valid;
                sb.AppendLine(verifyItem.Message);
                sb.AppendLine();
            }

            // The closing line is appended whether or not any check failed.
            sb.AppendLine("验证完毕！");
            verifyResponse.Message = sb.ToString();
            // Valid is set to true unconditionally. A caller that needs the outcome for a
            // particular form must read that form's own flag or the message.
            verifyResponse.Valid = true;

            return verifyResponse;
        }

        /// <summary>
        /// Checks a custom-field form in three steps: duplicate labels, required labels, then each
        /// system custom field against the WordPress definitions loaded for that entity. The result
        /// is valid only when all three pass. Any exception is logged and turned into a failed item
        /// that names the form id, including the ones thrown by VerifyCustomFieldItem for duplicate
        /// names or an unlisted type.
        /// </summary>
        private VerifyItem VerifyCustomField(WordPressConfig wordPressConfig, int formId, FormType formType)
        {
            try
            {
                StringBuilder resultStringBuilder = new StringBuilder();
                // The fields are loaded before any report text is built, so a failed fetch goes
                // straight to the catch and no partial report is returned.
                IList<Field> fields = this.GetFields(wordPressConfig, formId);
                resultStringBuilder.AppendLine($"开始验证是否仅仅存在一个ID 字段");
                // The duplicate-key result is kept separate and combined only in the final Valid.
                VerifyItem jsonVerifyResult = this.VerifySWFormFieldKey(fields);
                resultStringBuilder.AppendLine(jsonVerifyResult.Message);
                resultStringBuilder.AppendLine($"开始验证 别名或者标签名称 字段");
                // The custom-field types share one required-label list in GetSimpleData.
                VerifyItem verifyAliasOrLabelResult = this.VerifyAliasOrLabel(fields, formType);
                resultStringBuilder.AppendLine(verifyAliasOrLabelResult.Message);
                IList<IEntityMeta> customFields;
                IList<WordPressCustomField> wpCustomFields;
                // Each branch pairs the system metadata collection with the WordPress service for
                // the same entity. Mixing them would compare fields of unrelated entities.
                if (formType == FormType.ContactCustomField)
                {
                    customFields = ExtensionDaoFactory.ContactMetas.ToList();
                    // Every branch passes the config and the same constant DateTime to its
                    // service's LoadAll.
                    wpCustomFields = this.wordPressContactCustomFieldService.LoadAll(wordPressConfig, new DateTime(2011, 12, 12));
                }
                else if (formType == FormType.CompanyCustomField)
                {
                    customFields = ExtensionDaoFactory.CompanyMetas.ToList();
                    wpCustomFields = this.wordPressCompanyCustomFieldService.LoadAll(wordPressConfig, new DateTime(2011, 12, 12));
                }
                else if (formType == FormType.ProjectCustomField)
                {
                    customFields = ExtensionDaoFactory.ProjectMetas.ToList();
                    wpCustomFields = this.wordPressProjectCustomFieldService.LoadAll(wordPressConfig, new DateTime(2011, 12, 12));
                }
                else if (formType == FormType.TaskCustomField)
                {
                    customFields = ExtensionDaoFactory.TaskMetas.ToList();
                    wpCustomFields = this.wordPressTaskCustomFieldService.LoadAll(wordPressConfig, new DateTime(2011, 12, 12));
                }
                else if (formType == FormType.OpportunityCustomField)
                {
                    customFields = ExtensionDaoFactory.OpportunityMetas.ToList();
                    wpCustomFields = this.wordPressOpportunityCustomFieldService.LoadAll(wordPressConfig, new DateTime(2011, 12, 12));
                }
                else
                {
                    // Any other form type yields null instead of a VerifyItem. VerifyAll calls
                    // this method only with the five custom-field types.
                    return null;
                }

                // An empty metadata collection skips the loop, leaving the result to the two label
                // checks alone.
                foreach (IEntityMeta entityMeta in customFields)
                {
                    VerifyItem verifyItem = this.VerifyCustomFieldItem(entityMeta, wpCustomFields);
                    // Every per-field outcome is folded into the alias/label result, so one
                    // mismatched field fails the whole form. Example: label check true, field A
                    // true and field B false gives false.
                    verifyAliasOrLabelResult.Valid = verifyAliasOrLabelResult.Valid && verifyItem.Valid;
                    // Matching fields return no message, so only problems are added to the report.
                    if (!string.IsNullOrWhiteSpace(verifyItem.Message))
                    {
                        resultStringBuilder.AppendLine(verifyItem.Message);
                    }
                }

                // This success line depends on the label check and the per-field checks only; the
                // duplicate-key result is not part of it.
                if (verifyAliasOrLabelResult.Valid)
                {
                    resultStringBuilder.AppendLine($"这类自定义字段验证通过。");
                }

                return new VerifyItem()
                {
                    Message = resultStringBuilder.ToString(),
                    Valid = jsonVerifyResult.Valid && verifyAliasOrLabelResult.Valid
                };
            }
            catch (Exception e)
            {
                // The exception detail goes only to the log; the returned message names just the
                // form id.
                logger.LogError(e,"验证的时候出现异常");
                return new VerifyItem()
                {
                    Message = $"验证{formId} 出现错误,请联系管理员。",
                    Valid = false
                };
            }
        }

        /// <summary>
        /// Compares one system custom field with the WordPress field whose FieldName equals the
        /// field's Description, ignoring case under the current culture. Returns Valid true with no
        /// message when the two types are accepted as a pair. Otherwise it returns Valid false with
        /// one explanatory message.
        /// </summary>
        private VerifyItem VerifyCustomFieldItem(IEntityMeta entityMeta, IList<WordPressCustomField> wpCustomFields)
        {
            // The item starts valid; each branch below can only clear Valid, never set it back to
            // true.
            VerifyItem verifyItem = new VerifyItem()
            {
                Valid = true
            };
            // SingleOrDefault throws when two WordPress fields have the same name ignoring case,
            // for example Color and color. That exception reaches the catch in VerifyCustomField
            // and fails the whole form with the generic message.
            var wpCustomField = wpCustomFields.SingleOrDefault(p => string.Equals(p.FieldName, entityMeta.Description, StringComparison.CurrentCultureIgnoreCase));
            // When no counterpart is found, the field is reported and returned at once, because
            // there is no type to compare.
            if (wpCustomField == null)
            {
                verifyItem.Valid = false;
                verifyItem.Message = $"没有找到WordPress对应{entityMeta.Description}这个字段。";
                return verifyItem;
            }
            // Starts as an error; only a case whose system type matches clears it. Any WordPress
            // type paired with another system type falls through to the generic message below.
            bool hasTypeError = true;
            switch (wpCustomField.DataType)
            {
                // Text is accepted only for Single or Double system fields. For example, Text
                // against an Integer system field is a type error.
                case WordPressCustomFieldType.Text:
                    if (entityMeta.DataType == DataType.Single || entityMeta.DataType == DataType.Double)
                    { hasTypeError = false; }
                    break;
                // Integer, Time and Date each accept only the system type of the same name.
                case WordPressCustomFieldType.Integer:
                    if (entityMeta.DataType == DataType.Integer)
                    { hasTypeError = false; }
                    break;
                case WordPressCustomFieldType.Time:
                    if (entityMeta.DataType == DataType.Time)
                    { hasTypeError = false; }
                    break;
                case WordPressCustomFieldType.Date:
                    if (entityMeta.DataType == DataType.Date)
                    { hasTypeError = false; }
                    break;
                // Select paired with Enum is handled separately. hasTypeError is cleared so the
                // generic message is not used, but Valid is still set to false and a more specific
                // message is written. Select paired with any other type gets the generic
                // type-error message.
                case WordPressCustomFieldType.Select:
                    if (entityMeta.DataType == DataType.Enum)
                    {
                        hasTypeError = false;
                        verifyItem.Valid = false;
                        // The enum values are joined with no separator, so values A, B and C give
                        // ABC. When DataValues is null, metaValues stays null and the
                        // interpolation writes nothing in its place.
                        string metaValues = entityMeta.DataValues?.Aggregate("", (current, value) => current + value);
                        verifyItem.Message =
                            $"错误：该系统自定义字段{entityMeta.Description}中属性是枚举（{metaValues}），但是对应的WP自定义字段类型却是Select,应该使用Radio Buttons 这种保证用户只能选一个值 。WP对应的选项有{ wpCustomField.DataValues}";
                    }
                    break;
                // RadioButtons is accepted for Boolean system fields.
                case WordPressCustomFieldType.RadioButtons:
                    if (entityMeta.DataType == DataType.Boolean)
                    { hasTypeError = false; }
                    break;
                // Guid pairs with the system ByteArrry type.
                case WordPressCustomFieldType.Guid:
                    if (entityMeta.DataType == DataType.ByteArrry)
                    { hasTypeError = false; }
                    break;
                // Money pairs with Decimal and Check pairs with List.
                case WordPressCustomFieldType.Money:
                    if (entityMeta.DataType == DataType.Decimal)
                    { hasTypeError = false; }
                    break;
                case WordPressCustomFieldType.Check:
                    if (entityMeta.DataType == DataType.List)
                    { hasTypeError = false; }
                    break;
                // A WordPress type not listed here throws. VerifyCustomField catches the exception
                // and fails the whole form.
                default:
                    throw new ArgumentOutOfRangeException();
            }
            // Example: WordPress Money against system Integer leaves hasTypeError true, so the
            // message names both types.
            if (hasTypeError)
            {
                verifyItem.Valid = false;
                verifyItem.Message = $"错误：WordPress 字段{entityMeta.Description}的类型为{wpCustomField.DataType}，而该系统自定义字段的类型为{entityMeta.DataType}.";
            }

            return verifyItem;
        }

        /// <summary>
        /// 验证id
        /// </summary>
        /// <param name="wordPressConfig"></param>
        /// <param name="formId"></param>
        /// <param name="formType"></param>
        /// <returns></returns>
        private VerifyItem Verify(WordPressConfig wordPressConfig, int formId, FormType formType)
        {
            // Runs the two label checks for a form that is not a custom-field form; the item is
            // valid only when both pass. Example: no duplicate labels but one required label
            // missing gives Valid false, and the report lists the missing label.
            try
            {
                // The fields are fetched first. If GetForm or the JSON reading throws, the catch
                // returns a failed item and nothing else runs.
                IList<Field> fields = this.GetFields(wordPressConfig, formId);
                StringBuilder resultStringBuilder = new StringBuilder();
                resultStringBuilder.AppendLine($"开始验证是否仅仅存在一个ID 字段");
                // Checks for duplicates first, so the report shows duplicate problems before
                // missing-label problems.
                VerifyItem jsonVerifyResult = this.VerifySWFormFieldKey(fields);
                resultStringBuilder.AppendLine(jsonVerifyResult.Message);
                resultStringBuilder.AppendLine($"开始验证 别名或者标签名称 字段");
                VerifyItem verifyAliasOrLabelResult = this.VerifyAliasOrLabel(fields, formType);
                resultStringBuilder.AppendLine(verifyAliasOrLabelResult.Message);
                // Both results are combined with AND, so a failure in either check fails the form.
                return new VerifyItem()
                {
                    Message = resultStringBuilder.ToString(),
                    Valid = jsonVerifyResult.Valid && verifyAliasOrLabelResult.Valid
                };
            }
            catch (Exception e)
            {
                // Logs and returns the same failure item as VerifyCustomField.
                logger.LogError(e,"验证的时候出现异常");
                return new VerifyItem()
                {
                    Message = $"验证{formId} 出现错误,请联系管理员。",
                    Valid = false
                };
            }
        }

        /// <summary>
        /// Checks that every label GetSimpleData lists for the form type appears as some field's
        /// Label or AdminLabel. Matching uses exact string equality, which ignores case in effect
        /// because both sides were lowercased earlier.
        /// </summary>
        private VerifyItem VerifyAliasOrLabel(IList<Field> fields, FormType type)
        {
            StringBuilder resultMsgBuilder = new StringBuilder();
            IList<SimpleData> simpleData = this.GetSimpleData(type);
            bool hasError = false;
            // Starts invalid and becomes valid only when the loop finds nothing missing, so an
            // empty required list passes.
            VerifyItem verifyItem = new VerifyItem()
            {
                Valid = false
            };
            foreach (SimpleData sd in simpleData)
            {
                // Either label can satisfy a requirement, and the first matching field is used.
                // Extra fields in the form are never reported.
                Field field = fields.FirstOrDefault(p => p.Label == sd.WordPressLabel || p.AdminLabel == sd.WordPressLabel);
                if (field == null)
                {
                    // Missing labels are all collected rather than stopping at the first, so the
                    // report lists every gap.
                    hasError = true;
                    resultMsgBuilder.AppendLine($"没有找到属性为 {sd.WordPressLabel} 的字段。");
                }
                else
                {
                    // Found labels are also written out, so the report shows which field satisfied
                    // each requirement.
                    resultMsgBuilder.AppendLine($"需要的属性为 {sd.WordPressLabel}, 找到的属性为 {field.Label} 或者 {field.AdminLabel} ");
                }
            }

            if (!hasError)
            {
                resultMsgBuilder.AppendLine($"这种类型的表单必须的字段都已经找打，检查通过。");
                verifyItem.Valid = true;
            }

            // The message holds one line per required label, plus the pass line when nothing was
            // missing.
            verifyItem.Message = resultMsgBuilder.ToString();
            return verifyItem;
        }
        /// <summary>
        /// 验证这个表单是不是仅仅存在一个
        /// </summary>
        /// <param name="fields"></param>
        /// <returns></returns>
        private VerifyItem VerifySWFormFieldKey(IList<Field> fields)
        {
            // Maps each key to an id. One dictionary holds both plain field labels and composite
            // input keys, using ordinal comparison; because GetFields lowercases labels, keys that
            // differ only in case still collide.
            Dictionary<string, string> keyValuePairs = new Dictionary<string, string>();
            StringBuilder resultStringBuilder = new StringBuilder();
            VerifyItem verifyItemResult = new VerifyItem()
            {
                Valid = true
            };
            foreach (Field field in fields)
            {
                // AdminLabel wins when it is present, so two fields with different visible labels
                // but the same admin label count as duplicates.
                string label = string.IsNullOrWhiteSpace(field.AdminLabel) ? field.Label : field.AdminLabel;
                if (field.Inputs == null)
                {
                    if (keyValuePairs.TryGetValue(label, out string nodeValue))
                    {
                        resultStringBuilder.AppendLine($"{nodeValue} 和 {label} 重复值有{field.Id}");
                        verifyItemResult.Valid = false;
                    }
                    else
                    {
                        keyValuePairs.Add(label, field.Id);
                    }
                }
                else
                {
                    // Fields with sub-inputs are keyed per input as label---inputlabel. Two inputs
                    // of one field with the same label collide, and so do inputs of two fields
                    // that share a label; the parent label itself is never registered.
                    foreach (string input in field.Inputs)
                    {
                        string id = $"{label}---{input.GetValueFrom("label")}";
                        if (keyValuePairs.ContainsKey(id))
                        {
                            // For a duplicate input, only the composite key is written, without
                            // the ids involved.
                            resultStringBuilder.AppendLine(id);
                            verifyItemResult.Valid = false;
                        }
                        else
                        {
                            // Stores the input's own id, read from its raw text.
                            keyValuePairs.Add(id, input.GetValueFrom("id"));
                        }
                    }
                }
            }

            // An empty builder means no duplicates were found, so the pass text takes its place.
            verifyItemResult.Message = resultStringBuilder.Length == 0 ? $"检验通过，不存在重复的处理。" : resultStringBuilder.ToString();
            return verifyItemResult;
        }

        #endregion

        /// <summary>
        /// Reads formData.fields from the form JSON returned by the API service and turns each
        /// entry into a Field. Label and AdminLabel are lowercased, so later comparisons with
        /// CreateSD labels ignore case in effect. A blank inputs value becomes null, which
        /// VerifySWFormFieldKey uses to tell simple fields from fields with sub-inputs. Entries
        /// whose labels are both blank are dropped after mapping, so they take part in neither
        /// check.
        /// </summary>
        public IList<Field> GetFields(WordPressConfig wordPressConfig, int formId)
        {
            return wordPressApiService.GetForm(wordPressConfig, formId)
                                      .GetValueFrom("formData")
                                      .GetValueFrom("fields")
                                      .AsValuesCollection()
                                      .Select(p => new Field()
                                      {
                                          Label = p.GetValueFrom("label").ToLower(),
                                          AdminLabel = p.GetValueFrom("adminLabel").ToLower(),
                                          Inputs = string.IsNullOrWhiteSpace(p.GetValueFrom("inputs"))
                                              ? null
                                              : p.GetValueFrom("inputs").AsValuesCollection().ToList(),
                                          Id = p.GetValueFrom("id"),
                                      })
                                      .Where(p => !string.IsNullOrWhiteSpace(p.Label) || !string.IsNullOrWhiteSpace(p.AdminLabel))
                                      .ToList();
        }

        /// <summary>
        /// One form field as read by GetFields. Both labels are already lowercased, and Inputs is
        /// null, not empty, when the field has no sub-inputs.
        /// </summary>
        public class Field
        {
            public string Label { get; set; }
            public string AdminLabel { get; set; }
            /// <summary>
            /// Each element is the raw text of one input, later read again for its label and id.
            /// </summary>
            public IList<string> Inputs { get; set; }
            public string Id { get; set; }
        }
        /// <summary>
        /// Returns the required labels for a form type, each lowercased by CreateSD. A type with no
        /// case here gets an empty list, which VerifyAliasOrLabel accepts. The order within a list
        /// only affects the order of the report lines.
        /// </summary>
        private IList<SimpleData> GetSimpleData(FormType type)
        {
            IList<SimpleData> simpleData = new List<SimpleData>();
            switch (type)
            {
                // The five custom-field types share one list; their entity-specific checks happen
                // in VerifyCustomFieldItem.
                case FormType.CompanyCustomField:
                case FormType.ContactCustomField:
                case FormType.ProjectCustomField:
                case FormType.TaskCustomField:
                case FormType.OpportunityCustomField:
                    simpleData.Add(CreateSD("From Title"));
                    simpleData.Add(CreateSD("Form Description"));
                    simpleData.Add(CreateSD("End Date"));
                    simpleData.Add(CreateSD("Entry Name"));
                    simpleData.Add(CreateSD("Start Date"));
                    simpleData.Add(CreateSD("Entry Link"));
                    simpleData.Add(CreateSD("Edit Link"));
                    simpleData.Add(CreateSD("Entry Summary"));
                    simpleData.Add(CreateSD("全选"));
                    break;
                // The User form is checked against Chinese labels only.
                case FormType.User:
                    simpleData.Add(CreateSD("表单-标题"));
                    simpleData.Add(CreateSD("开始日期"));
                    simpleData.Add(CreateSD("条目名称"));
                    simpleData.Add(CreateSD("结束日期"));
                    simpleData.Add(CreateSD("条目链接"));
                    break;
                case FormType.Category:
                    simpleData.Add(CreateSD("From Title"));
                    simpleData.Add(CreateSD("Form Description"));
                    simpleData.Add(CreateSD("End Date"));
                    simpleData.Add(CreateSD("Entry Name"));
                    simpleData.Add(CreateSD(""));
                    simpleData.Add(CreateSD("Description"));
                    simpleData.Add(CreateSD("Hide from tag cloud"));
                    simpleData.Add(CreateSD("Title"));
                    simpleData.Add(CreateSD("全选"));
                    break;

                // Company requires the shared form labels plus its name, address, description,
                // email and logo labels.
                case FormType.Company:
                    simpleData.Add(CreateSD("From Title"));
                    simpleData.Add(CreateSD("Form Description"));
                    simpleData.Add(CreateSD("End Date"));
                    simpleData.Add(CreateSD("Entry Name"));
                    simpleData.Add(CreateSD("Company Address"));
                    simpleData.Add(CreateSD("Company Description"));
                    simpleData.Add(CreateSD("Company Email"));
                    simpleData.Add(CreateSD("Company Logo"));
                    simpleData.Add(CreateSD("Company Name"));
                    simpleData.Add(CreateSD("全选"));
                    break;
                // Contact mixes the shared English labels, two Chinese ones and several Company
                // labels.
                case FormType.Contact:
                    simpleData.Add(CreateSD("From Title"));
                    simpleData.Add(CreateSD("Form Description"));
                    simpleData.Add(CreateSD("End Date"));
                    simpleData.Add(CreateSD("Entry Name"));
                    simpleData.Add(CreateSD("结束日期"));
                    simpleData.Add(CreateSD("条目链接"));
                    simpleData.Add(CreateSD("Company Logo"));
                    simpleData.Add(CreateSD("Company Email"));
                    simpleData.Add(CreateSD("Company Name"));
                    simpleData.Add(CreateSD("全选"));
                    break;
                // Project also requires the Assign To and Project Common Name labels, which the
                // Task form requires too.
                case FormType.Project:
                    simpleData.Add(CreateSD("From Title"));
                    simpleData.Add(CreateSD("Form Description"));
                    simpleData.Add(CreateSD("End Date"));
                    simpleData.Add(CreateSD("Entry Name"));
                    simpleData.Add(CreateSD("Project Name"));
                    simpleData.Add(CreateSD("Project Description"));
                    simpleData.Add(CreateSD("Project Start Date"));
                    simpleData.Add(CreateSD("Project End Date"));
                    simpleData.Add(CreateSD("Project Status"));
                    simpleData.Add(CreateSD("Project Type"));
                    simpleData.Add(CreateSD("Project Common Name"));
                    simpleData.Add(CreateSD("Assign To"));
                    simpleData.Add(CreateSD("全选"));
                    break;
                // Link forms need just two labels, one form-id label for each side of the link.
                // The same pattern repeats for every XToY type below.
                case FormType.ContactToCategory:
                    simpleData.Add(CreateSD("Contact 表单ID"));
                    simpleData.Add(CreateSD("Category 表单ID"));
                    break;
                case FormType.CompanyToCategory:
                    simpleData.Add(CreateSD("Company表单ID"));
                    simpleData.Add(CreateSD("Category 表单ID"));
                    break;
                case FormType.ContactToCompany:
                    simpleData.Add(CreateSD("Contact 表单ID"));
                    simpleData.Add(CreateSD("Company表单ID"));
                    break;
                case FormType.ProjectToCategory:
                    simpleData.Add(CreateSD("Project 表单ID"));
                    simpleData.Add(CreateSD("Category 表单ID"));
                    break;
                case FormType.CompanyToProject:
                    simpleData.Add(CreateSD("Company表单ID"));
                    simpleData.Add(CreateSD("Project 表单ID"));
                    break;
                case FormType.ContactToProject:
                    simpleData.Add(CreateSD("Contact 表单ID"));
                    simpleData.Add(CreateSD("Project 表单ID"));
                    break;
                // Invoice and Estimate share this list. The inline check adds Paid Date only for
                // Invoice, so an Estimate form does not need it.
                case FormType.Invoice:
                case FormType.Estimate:
                    simpleData.Add(CreateSD("From Title"));
                    simpleData.Add(CreateSD("Form Description"));
                    simpleData.Add(CreateSD("End Date"));
                    simpleData.Add(CreateSD("Entry Name"));
                    simpleData.Add(CreateSD("Billing Currency"));
                    simpleData.Add(CreateSD("Booking Nr."));
                    simpleData.Add(CreateSD("结束日期"));
                    simpleData.Add(CreateSD("条目链接"));
                    simpleData.Add(CreateSD("Company Address"));
                    simpleData.Add(CreateSD("Discount"));
                    simpleData.Add(CreateSD("Project End Date"));
                    simpleData.Add(CreateSD("Reference"));
                    simpleData.Add(CreateSD("Invoice / Quote Date"));
                    simpleData.Add(CreateSD("Invoice / QuoteNr."));
                    simpleData.Add(CreateSD("Sector"));
                    if (type == FormType.Invoice) { simpleData.Add(CreateSD("Paid Date")); }
                    simpleData.Add(CreateSD("Order No."));
                    simpleData.Add(CreateSD("Source"));
                    simpleData.Add(CreateSD("Payment"));
                    simpleData.Add(CreateSD("Payment No."));
                    simpleData.Add(CreateSD("全选"));
                    simpleData.Add(CreateSD("Payment Date"));
                    simpleData.Add(CreateSD("Tax"));
                    simpleData.Add(CreateSD("Vehicle No."));
                    simpleData.Add(CreateSD("Grand Total"));
                    simpleData.Add(CreateSD("Company"));
                    simpleData.Add(CreateSD("Contact"));

                    break;
                // Waybill requires every label below; a form missing any one of them fails the
                // label check.
                case FormType.Waybill:
                    simpleData.Add(CreateSD("From Title"));
                    simpleData.Add(CreateSD("Form Description"));
                    simpleData.Add(CreateSD("End Date"));
                    simpleData.Add(CreateSD("Entry Name"));
                    simpleData.Add(CreateSD("Additional Shipping Arrangements"));
                    simpleData.Add(CreateSD("Discount"));
                    simpleData.Add(CreateSD("Delivery Instructions"));
                    simpleData.Add(CreateSD("DTD (PUP Date)"));
                    simpleData.Add(CreateSD("Waybill Nr."));
                    simpleData.Add(CreateSD("Waybill Date"));
                    simpleData.Add(CreateSD("Waybill Company"));
                    simpleData.Add(CreateSD("Waybill Package Type"));
                    simpleData.Add(CreateSD("Waybill Service Type"));
                    simpleData.Add(CreateSD("Waybill Source"));
                    simpleData.Add(CreateSD("Waybill Total Height"));
                    simpleData.Add(CreateSD("Waybill Final Length"));
                    simpleData.Add(CreateSD("Waybill Total Length"));
                    simpleData.Add(CreateSD("Waybill Grand Total"));
                    simpleData.Add(CreateSD("Waybill Gross Weight"));
                    simpleData.Add(CreateSD("Waybill Package Description"));
                    simpleData.Add(CreateSD("Reference"));
                    simpleData.Add(CreateSD("Sector"));
                    simpleData.Add(CreateSD("Waybill Height Unit"));
                    simpleData.Add(CreateSD("Waybill Length Unit"));
                    simpleData.Add(CreateSD("Waybill Final Width"));
                    simpleData.Add(CreateSD("Waybill Package Cost"));
                    simpleData.Add(CreateSD("Waybill Package Nr."));
                    simpleData.Add(CreateSD("Waybill Insurance Cost"));
                    simpleData.Add(CreateSD("Waybill Package Remark"));
                    simpleData.Add(CreateSD("Waybill Total Width"));
                    simpleData.Add(CreateSD("Shipping Arrangement"));
                    simpleData.Add(CreateSD("Waybill Single Package Volume"));
                    simpleData.Add(CreateSD("Waybill Sum Weight"));
                    simpleData.Add(CreateSD("Waybill Sum Volume"));
                    simpleData.Add(CreateSD("Waybill Size Unit"));
                    simpleData.Add(CreateSD("Waybill Statue"));
                    simpleData.Add(CreateSD("Shipping Total Number"));
                    simpleData.Add(CreateSD("Waybill Height"));
                    simpleData.Add(CreateSD("Waybill Length"));
                    simpleData.Add(CreateSD("Waybill Width"));
                    simpleData.Add(CreateSD("Waybill Weight Unit"));
                    simpleData.Add(CreateSD("Waybill Vehicle Nr."));
                    simpleData.Add(CreateSD("Waybill Contact"));
                    simpleData.Add(CreateSD("Waybill Sender"));
                    simpleData.Add(CreateSD("Waybill Receiver"));
                    simpleData.Add(CreateSD("Waybill Pickup Address"));
                    simpleData.Add(CreateSD("Waybill Delivery Address"));
                    simpleData.Add(CreateSD("Waybill Pickup Date"));
                    simpleData.Add(CreateSD("Waybill Delivery Date"));
                    simpleData.Add(CreateSD("Waybill Remark"));
                    simpleData.Add(CreateSD("Waybill Currency"));
                    simpleData.Add(CreateSD("Assign To"));
                    simpleData.Add(CreateSD("Invoice / QuoteNr."));

                    break;
                // Lookup forms such as service type and package type need only a small fixed set
                // of labels.
                case FormType.WaybillServiceType:
                    simpleData.Add(CreateSD(""));
                    simpleData.Add(CreateSD("From Title"));
                    simpleData.Add(CreateSD("Form Description"));
                    break;
                case FormType.WaybillPackageType:
                    simpleData.Add(CreateSD(""));
                    simpleData.Add(CreateSD("From Title"));
                    simpleData.Add(CreateSD("Form Description"));
                    break;
                case FormType.WaybillStatus:
                    simpleData.Add(CreateSD(""));
                    simpleData.Add(CreateSD("Is completed"));
                    simpleData.Add(CreateSD("From Title"));
                    simpleData.Add(CreateSD("Form Description"));
                    break;
                case FormType.WaybillDiscount:
                    simpleData.Add(CreateSD(""));
                    simpleData.Add(CreateSD("Color"));
                    simpleData.Add(CreateSD("From Title"));
                    simpleData.Add(CreateSD("Form Description"));
                    break;
                case FormType.WaybillToCompany:
                    simpleData.Add(CreateSD("Waybill 表单ID"));
                    simpleData.Add(CreateSD("Company表单ID"));
                    break;
                case FormType.WaybillToContact:
                    simpleData.Add(CreateSD("Waybill 表单ID"));
                    simpleData.Add(CreateSD("Contact 表单ID"));
                    break;
                // Task requires some labels that also appear on Project forms, such as Project
                // Status and Project Common Name.
                case FormType.Task:
                    simpleData.Add(CreateSD("From Title"));
                    simpleData.Add(CreateSD("Form Description"));
                    simpleData.Add(CreateSD("End Date"));
                    simpleData.Add(CreateSD("Entry Name"));
                    simpleData.Add(CreateSD("可以被编辑和查看"));
                    simpleData.Add(CreateSD("Task Description"));
                    simpleData.Add(CreateSD("Reminder Date"));
                    simpleData.Add(CreateSD("Reminder Time"));
                    simpleData.Add(CreateSD("Task Priority"));
                    simpleData.Add(CreateSD("Task Status"));
                    simpleData.Add(CreateSD("Task Type"));
                    simpleData.Add(CreateSD("Task Name"));
                    simpleData.Add(CreateSD("Project Status"));
                    simpleData.Add(CreateSD("Assign To"));
                    simpleData.Add(CreateSD("Project Start Date"));
                    simpleData.Add(CreateSD("Project Common Name"));
                    break;
                case FormType.TaskPriority:
                    simpleData.Add(CreateSD(""));
                    simpleData.Add(CreateSD("From Title"));
                    simpleData.Add(CreateSD("Form Description"));
                    simpleData.Add(CreateSD("Color"));
                    break;
                case FormType.TaskStatus:
                    simpleData.Add(CreateSD(""));
                    simpleData.Add(CreateSD("From Title"));
                    simpleData.Add(CreateSD("Form Description"));
                    simpleData.Add(CreateSD("Color"));
                    simpleData.Add(CreateSD("Is completed"));
                    break;
                case FormType.TaskType:
                    simpleData.Add(CreateSD(""));
                    simpleData.Add(CreateSD("From Title"));
                    simpleData.Add(CreateSD("Form Description"));
                    break;
                case FormType.TaskToCompany:
                    simpleData.Add(CreateSD("Task 表单ID"));
                    simpleData.Add(CreateSD("Company表单ID"));
                    break;
                case FormType.TaskToContact:
                    simpleData.Add(CreateSD("Task 表单ID"));
                    simpleData.Add(CreateSD("Contact 表单ID"));
                    break;
                case FormType.TaskToProject:
                    simpleData.Add(CreateSD("Task 表单ID"));
                    simpleData.Add(CreateSD("Project 表单ID"));
                    break;
                // Opportunity reuses several Task labels alongside its own Opportunity labels.
                case FormType.Opportunity:
                    simpleData.Add(CreateSD("From Title"));
                    simpleData.Add(CreateSD("Form Description"));
                    simpleData.Add(CreateSD("End Date"));
                    simpleData.Add(CreateSD("Entry Name"));
                    simpleData.Add(CreateSD(""));
                    simpleData.Add(CreateSD("Task Description"));
                    simpleData.Add(CreateSD("Reminder Date"));
                    simpleData.Add(CreateSD("Reminder Time"));
                    simpleData.Add(CreateSD("Task Priority"));
                    simpleData.Add(CreateSD("Task Status"));
                    simpleData.Add(CreateSD("Opportunity Name"));
                    simpleData.Add(CreateSD("Opportunity Date"));
                    simpleData.Add(CreateSD("Opportunity Price"));
                    simpleData.Add(CreateSD("Opportunity Deadline"));
                    simpleData.Add(CreateSD("Opportunity Description"));
                    simpleData.Add(CreateSD("Project Common Name"));
                    break;

                // The two flag labels here include the question mark, so a field labelled without
                // it does not match.
                case FormType.OpportunityStage:
                    simpleData.Add(CreateSD(""));
                    simpleData.Add(CreateSD("From Title"));
                    simpleData.Add(CreateSD("Form Description"));
                    simpleData.Add(CreateSD("Color"));
                    simpleData.Add(CreateSD("Is completed?"));
                    simpleData.Add(CreateSD("Closed/Won?"));
                    break;

                case FormType.OpportunityType:
                    simpleData.Add(CreateSD(""));
                    simpleData.Add(CreateSD("From Title"));
                    simpleData.Add(CreateSD("Form Description"));
                    break;

                case FormType.OpportunityToCompany:
                    simpleData.Add(CreateSD("Opportunity 表单ID"));
                    simpleData.Add(CreateSD("Company表单ID"));
                    break;

                case FormType.OpportunityToContact:
                    simpleData.Add(CreateSD("Opportunity 表单ID"));
                    simpleData.Add(CreateSD("Contact 表单ID"));
                    break;

                case FormType.OpportunityToProject:
                    simpleData.Add(CreateSD("Opportunity 表单ID"));
                    simpleData.Add(CreateSD("Project 表单ID"));
                    break;

                case FormType.OpportunityToTask:
                    simpleData.Add(CreateSD("Opportunity 表单ID"));
                    simpleData.Add(CreateSD("Task 表单ID"));
                    break;

                case FormType.OpportunityToNote:
                    simpleData.Add(CreateSD("Opportunity 表单ID"));
                    simpleData.Add(CreateSD("Note 表单ID"));
                    break;
                // Calendar shares the edit-and-view label with Task and Note.
                case FormType.Calendar:
                    simpleData.Add(CreateSD("From Title"));
                    simpleData.Add(CreateSD("Form Description"));
                    simpleData.Add(CreateSD("End Date"));
                    simpleData.Add(CreateSD("Entry Name"));
                    simpleData.Add(CreateSD("可以被编辑和查看"));
                    simpleData.Add(CreateSD("Calendar End"));
                    simpleData.Add(CreateSD("Calendar Name"));
                    simpleData.Add(CreateSD("Calendar Start"));
                    simpleData.Add(CreateSD("Description"));
                    break;
                case FormType.CalendarToCompany:
                    simpleData.Add(CreateSD("Calendar 表单ID"));
                    simpleData.Add(CreateSD("Company表单ID"));
                    break;
                case FormType.CalendarToContact:
                    simpleData.Add(CreateSD("Calendar 表单ID"));
                    simpleData.Add(CreateSD("Contact 表单ID"));
                    break;
                case FormType.CalendarToProject:
                    simpleData.Add(CreateSD("Calendar 表单ID"));
                    simpleData.Add(CreateSD("Project 表单ID"));
                    break;
                // Note needs the shared form labels, the edit-and-view label, a title and the
                // project common name.
                case FormType.Note:
                    simpleData.Add(CreateSD("From Title"));
                    simpleData.Add(CreateSD("Form Description"));
                    simpleData.Add(CreateSD("End Date"));
                    simpleData.Add(CreateSD("Entry Name"));
                    simpleData.Add(CreateSD("可以被编辑和查看"));
                    simpleData.Add(CreateSD("Note Title"));
                    simpleData.Add(CreateSD("Project Common Name"));
                    break;
                case FormType.NoteType:
                    simpleData.Add(CreateSD(""));
                    simpleData.Add(CreateSD("From Title"));
                    simpleData.Add(CreateSD("Form Description"));
                    simpleData.Add(CreateSD("Icon Name"));
                    break;
                case FormType.NoteToCategory:
                    simpleData.Add(CreateSD("Note 表单ID"));
                    simpleData.Add(CreateSD("Category 表单ID"));
                    break;
                case FormType.NoteToCompany:
                    simpleData.Add(CreateSD("Note 表单ID"));
                    simpleData.Add(CreateSD("Company表单ID"));
                    break;
                case FormType.NoteToContact:
                    simpleData.Add(CreateSD("Note 表单ID"));
                    simpleData.Add(CreateSD("Contact 表单ID"));
                    break;
                case FormType.NoteToProject:
                    simpleData.Add(CreateSD("Note 表单ID"));
                    simpleData.Add(CreateSD("Project 表单ID"));
                    break;

                case FormType.ProjectType:
                    simpleData.Add(CreateSD(""));
                    simpleData.Add(CreateSD("From Title"));
                    simpleData.Add(CreateSD("Form Description"));
                    simpleData.Add(CreateSD("Color"));
                    break;

                case FormType.ProjectStatus:
                    simpleData.Add(CreateSD(""));
                    simpleData.Add(CreateSD("Color"));
                    break;

                case FormType.ProjectPriority:
                    simpleData.Add(CreateSD(""));
                    simpleData.Add(CreateSD("Form Description"));
                    simpleData.Add(CreateSD("Color"));
                    break;
                // Product needs only its name, description and price labels.
                case FormType.Product:
                    simpleData.Add(CreateSD("Product Name"));
                    simpleData.Add(CreateSD("Description"));
                    simpleData.Add(CreateSD("Product Price"));
                    break;

                case FormType.Tax:
                    simpleData.Add(CreateSD(""));
                    simpleData.Add(CreateSD("Taxes"));
                    simpleData.Add(CreateSD("From Title"));
                    simpleData.Add(CreateSD("Form Description"));
                    break;

                // Currency lists the select-all label first; the order does not affect the result.
                case FormType.Currency:
                    simpleData.Add(CreateSD("全选"));
                    simpleData.Add(CreateSD("Currency Codes"));
                    simpleData.Add(CreateSD("Symbol"));
                    simpleData.Add(CreateSD("Abbreviation"));
                    simpleData.Add(CreateSD("From Title"));
                    simpleData.Add(CreateSD("Form Description"));
                    break;
            }

            return simpleData;
        }
        /// <summary>
        /// Selects which check VerifyAll runs for a form: the five CustomField members go to
        /// VerifyCustomField, and all others go to Verify. GetSimpleData uses the member to choose
        /// the required labels.
        /// </summary>
        public enum FormType
        {
            User,
            Category,
            Company,
            CompanyCustomField,
            Contact,
            ContactCustomField,
            ContactToCategory,
            CompanyToCategory,
            ContactToCompany,
            Project,
            ProjectCustomField,
            ProjectType,
            ProjectStatus,
            ProjectPriority,
            ProjectToCategory,
            CompanyToProject,
            ContactToProject,
            Invoice,
            Estimate,
            Waybill,
            WaybillServiceType,
            WaybillPackageType,
            WaybillStatus,
            WaybillDiscount,
            WaybillToCompany,
            WaybillToContact,
            Task,
            TaskPriority,
            TaskStatus,
            TaskType,
            TaskCustomField,
            TaskToCompany,
            TaskToContact,
            TaskToProject,
            Opportunity,
            OpportunityStage,
            OpportunityType,
            OpportunityCustomField,
            OpportunityToCompany,
            OpportunityToContact,
            OpportunityToProject,
            OpportunityToTask,
            OpportunityToNote,
            Calendar,
            CalendarToCompany,
            CalendarToContact,
            CalendarToProject,
            Note,
            NoteType,
            NoteToCategory,
            NoteToCompany,
            NoteToContact,
            NoteToProject,
            Product,
            Tax,
            Currency
        }
        /// <summary>
        /// Lowercases the label so it compares equal to the lowercased labels produced by
        /// GetFields.
        /// </summary>
        private static SimpleData CreateSD(string title)
        {
            return new SimpleData()
            {
                WordPressLabel = title.ToLower()
            };
        }

        /// <summary>
        /// Holds one required label; when built by CreateSD it is always lowercase.
        /// </summary>
        public class SimpleData
        {
            public string WordPressLabel { get; set; }
        }
        #endregion
        #region 使永久存在
        /// <summary>
        /// Returning null from InitializeLifetimeService gives this MarshalByRefObject an infinite
        /// remoting lease. A remote proxy to it therefore stays connected instead of being released
        /// when a lease expires.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
        #endregion
    }
}
