/*
 * Plain record of a contact's email, ID, status and list ID.
 */
namespace PelneTix.RalviLio.Core.Models
{
	public class IContactContact
	{
		public string email { get; set; }
		public int IContactId { get; set; }
		public string status { get; set; }
		public int listId { get; set; }
	}
}
