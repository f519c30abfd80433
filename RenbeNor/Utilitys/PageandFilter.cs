/*
 * In-memory helpers that filter, sort and page a list for display. GetListWithPaging runs a
 * case-insensitive text search over every public property, counts the matches, optionally sorts
 * them with a selector that GetSortExpression can build from a property name, and cuts out one
 * page. DynamicPagedParaMeter carries that page with its counts, and SearchList applies the same
 * search alone.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using RenbeNor.Application.Response;
using System.Reflection;
using System.Linq.Expressions;

namespace RenbeNor.Utilitys
{

    public static class DynamicPaging
    {
        public static DynamicPagedParaMeter<T> GetListWithPaging<T>(
       int? pageNumber,
       int? pageSize,
       List<T> data,
       string searchTerm = null,
       Func<T, object> sortExpression = null,
       bool isDescending = false)
        {
            // Null or empty input returns page 1 whatever pageNumber was, while input filtered
            // down to nothing keeps the requested page number.
            if (data == null || !data.Any())
            {
                return new DynamicPagedParaMeter<T>
                {
                    Data = new List<T>(),
                    PageNumber = 1,
                    PageSize = pageSize ?? 10,
                    TotalItems = 0,
                    TotalPages = 0
                };
            }

            int currentPage = pageNumber ?? 1;
            int currentPageSize = pageSize ?? 10;

            // Apply search filter if provided
            if (!string.IsNullOrEmpty(searchTerm))
            {
                var properties = typeof(T).GetProperties();

                // An item matches when any property's ToString contains the term, ignoring case;
                // null properties never match.
                data = data.Where(item =>
                    properties.Any(prop =>
                    {
                        var value = prop.GetValue(item)?.ToString()?.ToLower();
                        return value != null && value.Contains(searchTerm.ToLower());
                    })
                ).ToList();
            }

            // Get total count BEFORE pagination
            int totalItems = data.Count;

            // Apply sorting if provided
            if (sortExpression != null)
            {
                // Sorting runs after the count and before paging, so each page is a slice of the
                // sorted matches.
                data = isDescending
                    ? data.OrderByDescending(sortExpression).ToList()
                    : data.OrderBy(sortExpression).ToList();
            }

            // Apply pagination
            var paginatedData = data
                .Skip((currentPage - 1) * currentPageSize)
                .Take(currentPageSize)
                .ToList();

            // Calculate total pages correctly
            int totalPages = (int)Math.Ceiling((double)totalItems / currentPageSize);

            // For 23 matches, page size 10 and page 3, Skip 20 and Take 3 give 3 items and
            // TotalPages is ceil(2.3) = 3; a page past the end returns empty Data with the same
            // counts.
            return new DynamicPagedParaMeter<T>
            {
                Data = paginatedData,
                PageNumber = currentPage,
                PageSize = currentPageSize,
                TotalItems = totalItems,  // Total records count (before pagination)
                TotalPages = totalPages  // Total pages
            };
        }


        public static Func<T, object> GetSortExpression<T>(string sortColumn)
        {
            // GetProperty matches the public property name case-sensitively; an unknown name gives
            // null, which GetListWithPaging treats as no sorting.
            var property = typeof(T).GetProperty(sortColumn);
            if (property != null)
            {
                return item => property.GetValue(item);
            }
            return null;
        }


        public static List<T> SearchList<T>(List<T> data, string searchTerm)
        {
            if (data == null || string.IsNullOrEmpty(searchTerm))
            {
                // An empty term returns the same list instance, not a copy; only a null list
                // becomes a new empty list.
                return data ?? new List<T>();
            }

            var properties = typeof(T).GetProperties();

            return data.Where(item =>
                properties.Any(prop =>
                {
                    var value = prop.GetValue(item)?.ToString()?.ToLower();
                    return value != null && value.Contains(searchTerm.ToLower());
                })
            ).ToList();
        }
    }

    public class DynamicPagedParaMeter<T>
    {
        public List<T> Data { get; set; }
        public int PageNumber { get; set; }
        public int PageSize { get; set; }
        public int TotalItems { get; set; }
        public int TotalPages { get; set; }
    }
}
