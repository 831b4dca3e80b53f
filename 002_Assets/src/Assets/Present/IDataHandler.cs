using System.Collections.Generic;

namespace Present
{
    public interface IDataHandler
    {
        List<ContentData> GetList();
    }
}
