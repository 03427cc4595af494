/*
 * Reads the status, transaction id, time and rid from the top level of a transaction response.
 */
namespace Gallerex.Impl
{
	public class TransactionDTO : BaseDTO
	{
		public string Status;
		public string TransactionID;
		public long Time;
		public string RID;

		public TransactionDTO(string json)
		{
			// Update is the inherited BaseDTO parse; when isOK fails, the four fields keep their
			// defaults of null and 0.
			this.Update(json);
			if(!this.isOK())
			{
				return; 
			}
			this.Status        = (string)this.deserializedData["status"];
			this.TransactionID = (string)this.deserializedData["transaction_id"];
			this.Time          = (long)  this.deserializedData["time"];
			this.RID           = (string)this.deserializedData["rid"];
		}
	}
}
