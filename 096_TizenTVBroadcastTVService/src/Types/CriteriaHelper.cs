using System;
using System.Collections.Generic;

namespace Tizen.TV.Broadcast.TVService.Types
{
    /*
        Criteria Helper provides easy use of where, orderby, fetch and groupby in the CriteriaElements.
     */

    /*! CriteriaHelper class provides the criteria information. */
    public class CriteriaHelper
    {
        /// <summary>
        /// One sort key; entries in m_orderBy are applied in the order OrderBy was called.
        /// </summary>
        public struct SortOrderPair
        {
            public int sortColumn;
            public SortOrder sortOrder;
        }

        public enum Tag
        {
            Where,
            WhereNot,
            WhereIn,
            WhereNotIn,
            SordOrder,
            SelectedColumns,
            GroupByColumns,
            STLItem,
        };

        /// <summary>
        /// Where keys are column ids, so a second Where on the same column replaces the earlier
        /// value rather than adding a condition; SortedDictionary keeps the columns in ascending id
        /// order.
        /// </summary>
        [TagAttribute(Tag.Where)]
        private SortedDictionary<int, string> m_where = new SortedDictionary<int, string>();

        [TagAttribute(Tag.WhereNot)]
        private SortedDictionary<int, string> m_whereNot = new SortedDictionary<int, string>();

        /// <summary>
        /// Each WhereIn column keeps one list of allowed values, already turned into strings; a
        /// later WhereIn on the same column replaces the whole list.
        /// </summary>
        [TagAttribute(Tag.WhereIn)]
        private SortedDictionary<int, List<string>> m_whereIn = new SortedDictionary<int, List<string>>();

        [TagAttribute(Tag.WhereNotIn)]
        private SortedDictionary<int, List<string>> m_whereNotIn = new SortedDictionary<int, List<string>>();

        /// <summary>
        /// A list rather than a dictionary, so the same column can be added twice and call order is
        /// kept.
        /// </summary>
        [TagAttribute(Tag.SordOrder)]
        private List<SortOrderPair> m_orderBy = new List<SortOrderPair>();

        [TagAttribute(Tag.SelectedColumns)]
        private List<int> m_fetch = new List<int>();

        [TagAttribute(Tag.GroupByColumns)]
        private List<int> m_groupBy = new List<int>();

        /// <summary>
        /// Holds the NavigationMode enum as an int; set by NavigationModeHelper once a mode's
        /// criteria are built.
        /// </summary>
        private int m_navigationMode;

        public CriteriaHelper()
        {
            // The constructor replaces the collections the field initializers already made, so
            // every new helper starts empty.
            m_where = new SortedDictionary<int, string>();
            m_whereNot = new SortedDictionary<int, string>();
            m_whereIn = new SortedDictionary<int, List<string>>();
            m_whereNotIn = new SortedDictionary<int, List<string>>();
            m_orderBy = new List<SortOrderPair>();
            m_fetch = new List<int>();
            m_groupBy = new List<int>();
            m_navigationMode = 0;
        }

        /*! Fetch methods are used to define the columns to be returned after the successfull query processing.
         * You can select single column or more than one column to be returned in case very similar to
         * SELECT clauses in SQL.
         * You can call single Fetch method or multiple similar methods to create multiple search criteria
         * that will be processed in SQL-ALIKE form.
         * In the example below we are going to show two components of successful implementation of method
         * and information about necessary parameters that needs to be passed.

             Example:CB_TVS_CRITERIAHELPER_FETCH_1
             @code
             CriteriaHelper helper = new CriteriaHelper();

             helper.Fetch((int)Tizen.TV.Broadcast.TVService.Types.ServiceCriteria.ServiceId);
             helper.Fetch((int)Tizen.TV.Broadcast.TVService.Types.ServiceCriteria.BroadcastingType);
             @endcode
         *
         */
        public void Fetch(int col)
        {
            // Duplicates are kept; calling Fetch twice with one column adds it twice.
            m_fetch.Add(col);
        }

        /*! GroupBy methods  are used to group the contents of the output returned by the query processor. This has been used
         * typically in combination with GROUP BY clauses in SQL.
         *
             Example:CB_TVS_CRITERIAHELPER_GROUPBY_1
             @code
             CriteriaHelper helper = new CriteriaHelper();

             helper.GroupBy((int)Tizen.TV.Broadcast.TVService.Types.ServiceCriteria.Mode);
             helper.GroupBy((int)Tizen.TV.Broadcast.TVService.Types.ServiceCriteria.ServiceId);
             @endcode
         * @SEE CB_TVS_CriteriaHelper_Fetch()
         */
        public void GroupBy(int col)
        {
            m_groupBy.Add(col);
        }

        /*! Where methods are used to filter the data for specific column name - column value combinations.
         *
         * Column name - value combination is stored in an internal sorted dictionary.
         * Further queries might use several Where criteria combined to form sophisticated filtering methods.
         * These methods have been used typically in combination with WHERE clauses in SQL.
         *
             Example:CB_TVS_CRITERIAHELPER_WHERE_1
             @code
             CriteriaHelper helper = new CriteriaHelper();

             helper.Where((int)Tizen.TV.Broadcast.TVService.Types.ServiceCriteria.ServiceId, 1009);
             @endcode
         * @SEE CB_TVS_CriteriaHelper_OrderBy()
         */
        public void Where(int columnName, string columnValue)
        {
            // Overwrites any earlier value for this column instead of throwing.
            m_where[columnName] = columnValue;
        }
        public void Where(int columnName, bool columnValue)
        {
            // Booleans are stored as "1" or "0", so Where(c, true) matches the same rows as
            // Where(c, 1).
            int val = 1;
            if (!columnValue) val = 0;
            Where(columnName, val);
        }

        public void Where(int columnName, int columnValue)
        {
            m_where[columnName] = columnValue.ToString();
        }

        public void Where(int columnName, ulong columnValue)
        {
            // The cast reinterprets the bits, so values above long.MaxValue are stored as negative
            // numbers, e.g. ulong.MaxValue becomes "-1".
            m_where[columnName] = ((long)columnValue).ToString();
        }

        public void WhereNot(int columnName, int columnValue)
        {
            m_whereNot[columnName] = columnValue.ToString();
        }

        public void WhereNot(int columnName, ulong columnValue)
        {
            m_whereNot[columnName] = ((long)columnValue).ToString();
        }

        public void WhereIn(int columnName, List<int> columnValues)
        {
            // Every value is stored with ToString, so WhereIn(c, [3, 7]) keeps "3" and "7"; an
            // empty list stores an empty set for the column.
            List<string> strlist = new List<string>(columnValues.Count);
            for (int i = 0; i < columnValues.Count; i++)
            {
                strlist.Add(columnValues[i].ToString());
            }
            m_whereIn[columnName] = strlist;
        }

        public void WhereIn(int columnName, List<ulong> columnValues)
        {
            List<string> strlist = new List<string>(columnValues.Count);
            for (int i = 0; i < columnValues.Count; i++)
            {
                // Same signed reinterpretation as Where(int, ulong): values over long.MaxValue
                // turn negative.
                strlist.Add(((long)columnValues[i]).ToString());
            }
            m_whereIn[columnName] = strlist;
        }

        /*! OrderBy methods  are used to sort the final result to ASC or DESC order. The orderBy method will
         * save pairs of an integer and SortOrder that will be used in specific order.
         *
             Example:CB_TVS_CRITERIAHELPER_ORDERBY_1
             @code
             CriteriaHelper helper = new CriteriaHelper();

             helper.OrderBy((int)Tizen.TV.Broadcast.TVService.Types.ServiceCriteria.ServiceId, SortOrder.Ascending);
             @endcode
         * @SEE CB_TVS_CriteriaHelper_Where()
         */
        public void OrderBy(int sortColumn)
        {
            // With no sort order given, the column is sorted ascending.
            OrderBy(sortColumn, SortOrder.Ascending);
        }

        public void OrderBy(int sortColumn, SortOrder sortOrder)
        {
            SortOrderPair pair;
            pair.sortColumn = sortColumn;
            pair.sortOrder = sortOrder;
            m_orderBy.Add(pair);
        }

        /*! RemoveWhere method removes the SortedDictionary element with column name key. The
         * method is used to remove Where method statement with predefined (existing) column name.
         * This method enable you to create new Where method criteria with the same column name
         *
             Example:CB_TVS_CRITERIAHELPER_REMOVEWHERE_1
             @code
             CriteriaHelper helper = new CriteriaHelper();

             helper.Where((int)Tizen.TV.Broadcast.TVService.Types.ServiceCriteria.ServiceId, (int)1009);
             helper.RemoveWhere((int)Tizen.TV.Broadcast.TVService.Types.ServiceCriteria.ServiceId);
             @endcode
         * @SEE CB_TVS_CriteriaHelper_Where()
         */
        public void RemoveWhere(int columnName)
        {
            // The loop breaks right after Remove, so the collection is not enumerated again after
            // it changes. An unknown column leaves all collections unchanged.
            foreach (int key in m_where.Keys)
            {
                if (key == columnName)
                {
                    m_where.Remove(columnName);
                    break;
                }
            }

            foreach (int key in m_whereNot.Keys)
            {
                if (key == columnName)
                {
                    m_whereNot.Remove(columnName);
                    break;
                }
            }

            // Only Where, WhereNot and WhereIn are cleared; WhereNotIn entries, sort keys, fetch
            // and group-by columns for the column stay.
            foreach (int key in m_whereIn.Keys)
            {
                if (key == columnName)
                {
                    m_whereIn.Remove(columnName);
                    break;
                }
            }
        }

        public int NavigationMode
        {
            get
            {
                return m_navigationMode;
            }
            set
            {
                m_navigationMode = value;
            }
        }
    };
}
