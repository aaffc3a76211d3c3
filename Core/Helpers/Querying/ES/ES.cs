/*
 * A generic sort-field handler interface, implemented once each for the note, item, case and
 * person ES view models; the interface and all four handlers are empty.
 */
using Core.Db.ElasticSearch;

namespace Core.Helpers.Querying.ES
{
    public interface IGetSortFieldHandler<T> { }
    public class NoteGetSortFieldHandler : IGetSortFieldHandler<NoteViewModelES> { }
    public class ItemGetSortFieldHandler : IGetSortFieldHandler<ItemViewModelES> { }
    public class CaseGetSortFieldHandler : IGetSortFieldHandler<CaseViewModelES> { }
    public class PersonGetSortFieldHandler : IGetSortFieldHandler<PersonViewModelES> { }
}
