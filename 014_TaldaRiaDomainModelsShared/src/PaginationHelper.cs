/*
 * Builds the HTML for a page navigation list. Render copies its arguments into static fields, then
 * CreateLink reads those fields and writes the markup into the static Response, which Render wraps
 * as an HtmlString. Because all state lives in those fields, Render's assignments must come before
 * CreateLink. Page indexes are zero-based, and index i is labelled i + 1. Links carry a data-index
 * instead of a URL, which leaves the actual page change to client script.
 */
namespace TaldaRia.Domain.Models.Shared
{
    using System;
    using System.Linq;
    using System.Text;
    using System.Web;

    /// <summary>
    /// Defines the <see cref="PaginationHelper" />
    /// </summary>
    public class PaginationHelper
    {
        /// <summary>
        /// Defines the TotalItems
        /// </summary>
        private static decimal TotalItems;

        /// <summary>
        /// Defines the PageSize
        /// </summary>
        private static int PageSize = 10;

        /// <summary>
        /// Defines the PageIndex
        /// </summary>
        private static int PageIndex = 0;

        /// <summary>
        /// Defines the Response
        /// </summary>
        private static string Response = string.Empty;

        /// <summary>
        /// Defines the Range
        /// </summary>
        private static int Range = 5;

        /// <summary>
        /// Defines the TotalPages
        /// </summary>
        private static int TotalPages = 0;

        /// <summary>
        /// Serialises access to the shared fields
        /// </summary>
        private static readonly object SyncRoot = new object();

        /// <summary>
        /// The Render
        /// </summary>
        /// <param name="currentPage">The currentPage<see cref="int"/></param>
        /// <param name="pageSize">The pageSize<see cref="int"/></param>
        /// <param name="totalItems">The totalItems<see cref="int"/></param>
        /// <returns>The <see cref="HtmlString"/></returns>
        public static HtmlString Render(int currentPage, int pageSize, int totalItems)
        {
            lock (SyncRoot)
            {
                PageIndex = currentPage;
                PageSize = pageSize;
                TotalItems = totalItems;
                CreateLink();

                return new HtmlString(Response);
            }
        }

        /// <summary>
        /// The CreateLink
        /// </summary>
        private static void CreateLink()
        {
            var links = new StringBuilder();

            // Decimal division keeps the fraction for the ceiling: 95 items at 10 per page gives
            // 9.5, so 10 pages. A pageSize of 0 throws DivideByZeroException.
            var totalPages = Math.Ceiling(TotalItems / PageSize);
            // Convert.ToInt16 throws OverflowException past 32767 pages.
            TotalPages = Convert.ToInt16(totalPages);



            // An index at or beyond the page count is reset to 1 before any link is built; index 0
            // stays, also with no items.
            if (TotalPages <= PageIndex && PageIndex > 0)
            {
                PageIndex = 1;
            }

            // With more than 10 pages, the list shows the first page, the last page and a window
            // of Range pages around the current one. Otherwise every page is listed, and 0 items
            // yields an empty list.
            if (TotalPages > 10)
            {
                if (PageIndex > 0 && TotalItems > 10)
                {
                    links.Append("<li><a href='javascript:void(0)' class='btnPage'  data-index='" + (PageIndex - 1) + "'>Anterior</a></li>");
                }
                else
                {
                    links.Append("<li class='disabled'><a href='javascript:void(0)'>Anterior</a></li>");
                }

                // Range / 2 is integer division, so the window spans 2 pages on each side; for
                // example, index 10 gives 8 to 12.
                double offsetCount = Range / 2;
                int minValue = Convert.ToInt16(PageIndex - Math.Floor(offsetCount));
                int maxValue = Convert.ToInt16(PageIndex + Math.Floor(offsetCount));


                // Near the start the window is pushed right: index 0 gives -2 to 2, which is moved
                // to 1 to 5.
                if (minValue <= 0)
                {
                    maxValue = maxValue + Math.Abs(minValue) + 1;
                    minValue = 1;
                }



                // Near the end the window is pushed left by the overshoot: with 20 pages, index 19
                // gives 17 to 21, which is moved to 15 to 19. Both shifts keep exactly Range
                // entries, which the rangeValues[Range - 1] lookup below relies on.
                if (maxValue > TotalPages - 1)
                {
                    minValue = minValue - (maxValue - (TotalPages - 1));
                    maxValue = TotalPages - 1;
                }


                var rangeValues = Enumerable.Range(minValue, (maxValue - minValue) + 1).ToList();

                for (int i = 0; i < TotalPages; i++)
                {
                    // An ellipsis comes before the window when the window starts at index 3 or
                    // later.
                    if (rangeValues[0] > 2 && i == rangeValues[0])
                    {
                        links.Append("<li class='disabled'><a href='javascript:void(0)'>...</a></li>");
                    }

                    // Index 0 and the last index are always shown, so both stay reachable from any
                    // window.
                    if (i == 0 || i == TotalPages - 1 || rangeValues.Any(x => x == i))
                    {
                        if (i == PageIndex)
                        {

                            links.Append("<li class='active'><a href='javascript:void(0)'>" + (i + 1) + "</a></li>");
                        }
                        else
                        {

                            links.Append("<li><a href='javascript:void(0)' class='btnPage' data-index='" + i + "'>" + (i + 1) + "</a></li>");
                        }


                    }

                    // A closing ellipsis follows the window when the window ends before the last
                    // index.
                    if (rangeValues[Range - 1] < TotalPages - 1 && i == rangeValues[Range - 1])
                    {
                        links.Append("<li class='disabled'><a href='javascript:void(0)'>...</a></li>");
                    }


                }


                if (PageIndex < TotalPages - 1 && TotalItems >= 10 && PageIndex >= 0)
                {
                    links.Append("<li><a href='javascript:void(0)' class='btnPage'  data-index='" + (PageIndex + 1) + "'>Siguiente</a></li>");

                }
                else
                {

                    links.Append("<li clasS='disabled'><a href='javascript:void(0)' >Siguiente</a></li>");
                }



            }
            else
            {
                for (var i = 0; i < TotalPages; i++)
                {
                    if (i == PageIndex)
                    {

                        links.Append("<li class='active'><a href='javascript:void(0)'>" + (i + 1) + "</a></li>");
                    }
                    else
                    {

                        links.Append("<li><a href='javascript:void(0)' class='btnPage' data-index='" + i + "'>" + (i + 1) + "</a></li>");
                    }
                }
            }

            Response = string.Format("<nav><ul class='pagination' style='margin:0px;'>{0}</ul></nav>", links.ToString());

            // The hidden pageIndex input carries the index actually used, including any reset to
            // 1, back to the page.
            Response = Response + string.Format("<input type='hidden' name='pageIndex' id='pageIndex' value='{0}'>", PageIndex);
        }
    }
}
