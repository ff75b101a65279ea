/*
 * Groups an ordered list of breadcrumb steps with an IsLast flag that callers set themselves.
 */
using System.Collections.Generic;

namespace Planet.Model.View.Breadcrumbs
{
	internal class BreadcrumbsViewModel<T>
	{
		public BreadcrumbsViewModel(List<BreadcrumbsStepViewModel<T>> items)
		{
			Items = items;
		}

		public bool IsLast { get; set; }

		public List<BreadcrumbsStepViewModel<T>> Items { get; set; }
	}
}
