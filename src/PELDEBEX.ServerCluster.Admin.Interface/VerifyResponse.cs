/*
 * Result shapes for verifying WordPress sync data. VerifyItem holds a single check. VerifyResponse
 * holds an overall Valid flag and Message plus one flag for each kind of synced record. Every bool
 * starts false, so a flag the verifier never sets reads as failed.
 */
namespace PELDEBEX.ServerCluster.Admin.Interface
{
    /// <summary>
    /// A single check's result: whether it passed and a message.
    /// </summary>
    public class VerifyItem
    {
        public bool Valid { get; set; }
        public string Message { get; set; }
    }

    public class VerifyResponse
    {
        /// <summary>
        /// Overall outcome, reported apart from the per-kind flags below.
        /// </summary>
        public bool Valid { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// Plain names such as ValidCategory cover a kind of record itself.
        /// </summary>
        public bool ValidUser { get; set; }
        public bool ValidCategory { get; set; }
        public bool ValidCompany { get; set; }
        /// <summary>
        /// Names ending in CustomField cover the custom-field definitions of that kind.
        /// </summary>
        public bool ValidCompanyCustomField { get; set; }
        public bool ValidContact { get; set; }
        public bool ValidContactCustomField { get; set; }
        /// <summary>
        /// Names of the form XToY cover a link from one record kind to another, here contacts to
        /// categories.
        /// </summary>
        public bool ValidContactToCategory { get; set; }
        public bool ValidCompanyToCategory { get; set; }
        public bool ValidContactToCompany { get; set; }
        public bool ValidProject { get; set; }
        public bool ValidProjectCustomField { get; set; }
        /// <summary>
        /// Type, Status, Priority and Stage names cover the lookup lists that records of a kind
        /// refer to.
        /// </summary>
        public bool ValidProjectType { get; set; }
        public bool ValidProjectStatus { get; set; }
        public bool ValidProjectPriority { get; set; }
        public bool ValidProjectToCategory { get; set; }
        public bool ValidCompanyToProject { get; set; }
        public bool ValidContactToProject { get; set; }
        /// <summary>
        /// Invoices, estimates and waybills each get their own flag; waybills also get lookup and
        /// link flags.
        /// </summary>
        public bool ValidInvoice { get; set; }
        public bool ValidEstimate { get; set; }
        public bool ValidWaybill { get; set; }
        public bool ValidWaybillServiceType { get; set; }
        public bool ValidWaybillPackageType { get; set; }
        public bool ValidWaybillStatus { get; set; }
        public bool ValidWaybillDiscount { get; set; }
        public bool ValidWaybillToCompany { get; set; }
        public bool ValidWaybillToContact { get; set; }
        /// <summary>
        /// Tasks get the same set of flags as projects: custom fields, lookups and links to
        /// companies, contacts and projects.
        /// </summary>
        public bool ValidTask { get; set; }
        public bool ValidTaskCustomField { get; set; }
        public bool ValidTaskPriority { get; set; }
        public bool ValidTaskStatus { get; set; }
        public bool ValidTaskType { get; set; }
        public bool ValidTaskToCompany { get; set; }
        public bool ValidTaskToContact { get; set; }
        public bool ValidTaskToProject { get; set; }
        /// <summary>
        /// Opportunities also link to tasks and notes besides companies, contacts and projects.
        /// </summary>
        public bool ValidOpportunity { get; set; }
        public bool ValidOpportunityCustomField { get; set; }
        public bool ValidOpportunityStage { get; set; }
        public bool ValidOpportunityType { get; set; }
        public bool ValidOpportunityToCompany { get; set; }
        public bool ValidOpportunityToContact { get; set; }
        public bool ValidOpportunityToProject { get; set; }
        public bool ValidOpportunityToTask { get; set; }
        public bool ValidOpportunityToNote { get; set; }
        public bool ValidCalendar { get; set; }
        public bool ValidCalendarToCompany { get; set; }
        public bool ValidCalendarToContact { get; set; }
        public bool ValidCalendarToProject { get; set; }
        public bool ValidNote { get; set; }
        public bool ValidNoteType { get; set; }
        public bool ValidNoteToCategory { get; set; }
        public bool ValidNoteToCompany { get; set; }
        public bool ValidNoteToContact { get; set; }
        public bool ValidNoteToProject { get; set; }
        /// <summary>
        /// Products, taxes and currencies have a single flag each.
        /// </summary>
        public bool ValidProduct { get; set; }
        public bool ValidTax { get; set; }
        public bool ValidCurrency { get; set; }
    }
}
