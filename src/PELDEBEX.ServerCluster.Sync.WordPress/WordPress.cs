/*
 * Types for syncing with WordPress. WordPressConfig holds one int form id for each kind of synced
 * data and is passed whole to the WordPress services. WordPressCustomField describes one custom
 * field: its name, a WordPressCustomFieldType and its values kept as a single string.
 */
namespace PELDEBEX.ServerCluster.Sync.WordPress
{
    public class WordPressAccount
    {
    }

    /// <summary>
    /// The ids of the WordPress forms that hold each kind of data; 0 when a kind has no form.
    /// </summary>
    public class WordPressConfig
    {
        public int UserFormId { get; set; }
        public int CategoryFormId { get; set; }
        public int CompanyFormId { get; set; }
        /// <summary>
        /// This id and the Contact, Project, Task and Opportunity custom-field ids match the five
        /// custom-field services, each of which receives the whole config rather than a single id.
        /// </summary>
        public int CompanyCustomFieldFormId { get; set; }
        public int ContactFormId { get; set; }
        public int ContactCustomFieldFormId { get; set; }
        public int ContactToCategoryFormId { get; set; }
        public int CompanyToCategoryFormId { get; set; }
        public int ContactToCompanyFormId { get; set; }
        public int ProjectFormId { get; set; }
        public int ProjectCustomFieldFormId { get; set; }
        public int ProjectTypeFormId { get; set; }
        public int ProjectStatusFormId { get; set; }
        public int ProjectPriorityFormId { get; set; }
        public int ProjectToCategoryFormId { get; set; }
        public int CompanyToProjectFormId { get; set; }
        public int ContactToProjectFormId { get; set; }
        public int InvoiceFormId { get; set; }
        public int EstimateFormId { get; set; }
        public int WaybillFormId { get; set; }
        public int WaybillServiceTypeFormId { get; set; }
        public int WaybillPackageTypeFormId { get; set; }
        public int WaybillStatusFormId { get; set; }
        public int WaybillDiscountFormId { get; set; }
        public int WaybillToCompanyFormId { get; set; }
        public int WaybillToContactFormId { get; set; }
        public int TaskFormId { get; set; }
        public int TaskCustomFieldFormId { get; set; }
        public int TaskPriorityFormId { get; set; }
        public int TaskStatusFormId { get; set; }
        public int TaskTypeFormId { get; set; }
        public int TaskToCompanyFormId { get; set; }
        public int TaskToContactFormId { get; set; }
        public int TaskToProjectFormId { get; set; }
        public int OpportunityFormId { get; set; }
        public int OpportunityCustomFieldFormId { get; set; }
        public int OpportunityStageFormId { get; set; }
        public int OpportunityTypeFormId { get; set; }
        public int OpportunityToCompanyFormId { get; set; }
        public int OpportunityToContactFormId { get; set; }
        public int OpportunityToProjectFormId { get; set; }
        public int OpportunityToTaskFormId { get; set; }
        public int OpportunityToNoteFormId { get; set; }
        public int CalendarFormId { get; set; }
        public int CalendarToCompanyFormId { get; set; }
        public int CalendarToContactFormId { get; set; }
        public int CalendarToProjectFormId { get; set; }
        public int NoteFormId { get; set; }
        public int NoteTypeFormId { get; set; }
        public int NoteToCategoryFormId { get; set; }
        public int NoteToCompanyFormId { get; set; }
        public int NoteToContactFormId { get; set; }
        public int NoteToProjectFormId { get; set; }
        public int ProductFormId { get; set; }
        public int TaxFormId { get; set; }
        public int CurrencyFormId { get; set; }
    }

    /// <summary>
    /// The members differ from the metadata DataType enum. This one has Text, Select, RadioButtons,
    /// Guid, Money and Check, which DataType lacks, and DataType has Single, Double, Decimal, Enum,
    /// Boolean, ByteArrry and List, which this one lacks. Any conversion between them must be
    /// written member by member.
    /// </summary>
    public enum WordPressCustomFieldType
    {
        Text,
        Integer,
        Time,
        Date,
        Select,
        RadioButtons,
        Guid,
        Money,
        Check
    }

    public class WordPressCustomField
    {
        public string FieldName { get; set; }

        /// <summary>
        /// The type is WordPressCustomFieldType, not the metadata DataType enum, though the
        /// property name is the same.
        /// </summary>
        public WordPressCustomFieldType DataType { get; set; }

        /// <summary>
        /// This is one string, while IEntityMeta exposes DataValues as a sequence of strings.
        /// AsValuesCollection turns the text of a JSON array or object into such a sequence and
        /// returns none for blank text.
        /// </summary>
        public string DataValues { get; set; }
    }
}
