using System.Collections.Generic;

namespace PELDEBEX.ServerCluster.MetaData
{
    public enum DataType
    {
        Single,
        Double,
        Integer,
        Time,
        Date,
        Enum,
        Boolean,
        ByteArrry,
        Decimal,
        List
    }

    /// <summary>
    /// The definition of one custom field of an entity kind.
    /// </summary>
    public interface IEntityMeta
    {
        string Description { get; }

        DataType DataType { get; }

        IEnumerable<string> DataValues { get; }
    }
}
