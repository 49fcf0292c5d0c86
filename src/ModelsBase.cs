/// <summary>
/// Empty base class of BackpackModel, CreateModel, DrawCardModel and GuideModel; it declares no
/// members.
/// </summary>
public class ModelsBase {


}
