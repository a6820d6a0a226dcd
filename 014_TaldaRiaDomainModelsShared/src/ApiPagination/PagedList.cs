/*
 * Holds one page of results with its totals and derives navigation values from them. The
 * constructor either cuts the page out of a full query with Skip and Take, or takes the source as
 * a page that is already cut. The computed properties then answer total pages, next and previous,
 * and GetHeader copies the counts into a PagingHeader.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TaldaRia.Domain.Models.Shared.ApiPagination
{
    /// <summary>
    /// Defines the <see cref="PagedList{T}" />
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class PagedList<T> where T : IPaginatedModel
    {
        /// <summary>
        /// Defines the PageSize
        /// Defines the PageNumber
        /// </summary>
        /// <param name="source">The source<see cref="IQueryable{T}"/></param>
        /// <param name="pageNumber">The pageNumber<see cref="int"/></param>
        /// <param name="pageSize">The pageSize<see cref="int"/></param>
        /// <param name="paginateWithLinq">The paginateWithLinq<see cref="bool"/></param>
        public PagedList(IQueryable<T> source, int pageNumber, int pageSize, bool paginateWithLinq = false)
        {

            // The total comes from the first item's TotalItems, so a source that holds only one
            // page can still report the full count. If that item is null, the total falls back to
            // counting the source, and an empty source gives 0. The source may be enumerated
            // several times here.
            TotalItems = source?.Count() > 0 ? source?.ToList()?[0]?.TotalItems ?? source.Count() : 0;
            PageNumber = pageNumber;
            PageSize = pageSize;

            if (paginateWithLinq)
            {
                // pageNumber is 1-based: page 3 at size 10 skips 20 items and takes 10.
                List = source.Skip(pageSize * (pageNumber - 1)).Take(pageSize).ToList();
            }
            else
            {
                // Without paginateWithLinq the whole source becomes List, so the source must
                // already hold only the wanted page.
                List = source.ToList();
            }
        }

        /// <summary>
        /// Gets the TotalItems
        /// </summary>
        public int TotalItems { get; }

        /// <summary>
        /// Gets the PageNumber
        /// </summary>
        public int PageNumber { get; }

        /// <summary>
        /// Gets the PageSize
        /// </summary>
        public int PageSize { get; }

        /// <summary>
        /// Gets the List
        /// </summary>
        public List<T> List { get; }

        /// <summary>
        /// Gets the TotalPages
        /// </summary>
        public int TotalPages
        {
            // Double division rounds partial pages up: 25 items at 10 per page gives 3.
            get => (int)Math.Ceiling((double)TotalItems / PageSize);
        }

        /// <summary>
        /// Gets the HasPreviousPage
        /// </summary>
        public bool HasPreviousPage
        {
            get => PageNumber > 1;
        }

        /// <summary>
        /// Gets the HasNextPage
        /// </summary>
        public bool HasNextPage
        {
            get => PageNumber < TotalPages;
        }

        /// <summary>
        /// Gets the NextPageNumber
        /// </summary>
        public int NextPageNumber
        {
            // Next and previous clamp at the ends: on page 3 of 3, NextPageNumber stays 3, and on
            // page 1, PreviousPageNumber stays 1.
            get => HasNextPage ? PageNumber + 1 : TotalPages;
        }

        /// <summary>
        /// Gets the PreviousPageNumber
        /// </summary>
        public int PreviousPageNumber
        {
            get => HasPreviousPage ? PageNumber - 1 : 1;
        }

        /// <summary>
        /// The GetHeader
        /// </summary>
        /// <returns>The <see cref="PagingHeader"/></returns>
        public PagingHeader GetHeader()
        {
            return new PagingHeader(
                totalItems: TotalItems,
                pageNumber: PageNumber,
                pageSize: PageSize,
                totalPages: TotalPages);
        }
    }
}
