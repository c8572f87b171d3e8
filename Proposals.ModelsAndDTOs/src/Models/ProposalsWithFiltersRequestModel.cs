/*
 * Carries paging, sorting and filter settings for a proposal list query, scoped to a user code and
 * a company.
 */
using System;
using System.Collections.Generic;


namespace Proposals.ModelsAndDTOs.Models
{
    public class ProposalsWithFiltersRequestModel
    {
        public int Offset { get; set; }
        public int Rows { get; set; }
        public string SortField { get; set; }
        /// <summary>
        /// As a bool, this field can express only two sort directions.
        /// </summary>
        public bool SortOrder { get; set; }
        public int IdFilter { get; set; }
        /// <summary>
        /// Holds a list of status ids, while SelectedStatus holds a single int.
        /// </summary>
        public List<int> StatusIdsFilter { get; set; }
        /// <summary>
        /// The date filters are strings here, not DateTime, so whatever reads them must parse them.
        /// </summary>
        public string DatetimeFilter { get; set; }
        public Int64 UserAuthorizationCode { get; set; }
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public Int64 SelectedUser { get; set; }
        public int SelectedStatus { get; set; }
        public int CompanyId { get; set; }
    }
}
