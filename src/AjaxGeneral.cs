/// <summary>Registered for Ajax by EmployeCheckList; no page calls a member of it.</summary>
public class AjaxGeneral
{
}
