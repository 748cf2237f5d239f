/*
 * Wraps one SubAccountServerResponse for the queue in SubAccountRegistration.
 */
namespace BrasaVel.ServerQuery.SubAccounts
{
    class SubAccountResponse
    {

        public SubAccountServerResponse serverresposnse;

        public SubAccountResponse(SubAccountServerResponse response)
        {
            serverresposnse = response;
        }




    }

}
