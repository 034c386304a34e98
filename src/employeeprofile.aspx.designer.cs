public partial class Employee_employeeprofile
{
}
