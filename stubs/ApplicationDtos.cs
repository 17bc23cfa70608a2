// Stand-in for the Volo.Abp.Ddd.Application(.Contracts) packages, which no registry here serves: the DTO
// base types that the Masterdata contracts use.
using System;
using System.Collections.Generic;

namespace Volo.Abp.Application.Dtos
{
    public class EntityDto<TKey>
    {
        public TKey Id { get; set; }
    }

    public class PagedResultDto<T>
    {
        public PagedResultDto(long totalCount, IReadOnlyList<T> items)
        {
            TotalCount = totalCount;
            Items = items;
        }

        public long TotalCount { get; set; }

        public IReadOnlyList<T> Items { get; set; } = Array.Empty<T>();
    }

    public class PagedAndSortedResultRequestDto
    {
        public int SkipCount { get; set; }

        public int MaxResultCount { get; set; } = 10;

        public string Sorting { get; set; }
    }
}
