/*
 * Holds one breadcrumb step: a model of type T, its display name, and a scroll position remembered
 * for that step.
 */
namespace Planet.Model.View.Breadcrumbs
{
	internal class BreadcrumbsStepViewModel<T>
	{
		public BreadcrumbsStepViewModel(T model, string name)
		{
			Model = model;
			Name = name;
		}

		public T Model { get; set; }
		public string Name { get; set; }
		public float ScrollPosition { get; set; }
	}
}
