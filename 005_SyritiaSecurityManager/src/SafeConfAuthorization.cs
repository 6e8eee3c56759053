/*
 * Maps a requested activity and an access level to an authorization. The result starts as
 * ForceAllow and becomes ForceDeny only for two groups of activities, each with its own
 * access-level threshold. The method keeps no state, so calls can come in any order.
 */
using Syritia.SecurityManager;

namespace Syritia.SecurityManager
{
    /// <summary>
    /// Cette classe gère les autorisations de validation des action sur les actions suivantes : Read, Copy, Update, Delete, Validate, Insert, Publish, Unpublish, Archive, Lock, 
    ///                                                                                   Unlock, ManageRelations, ManageWorkflow, PrintDocument, SendAlerts, ViewHistory
    /// </summary>
    /// <returns>La méthode retourne une autorisation dépendamment du contexte d'usage de l'activité</returns>
    public class SafeConfAuthorization : IAuthorizationComponent
    {
        public Authorization GetAuthorization(RequestedActivity activity, AccessLevel accessLevel)
        {
            // Every path that does not reach a threshold returns this value, including unlisted
            // activities that fall to the default branch.
            Authorization authorization = Authorization.ForceAllow;            

            switch (activity)
            {
                case RequestedActivity.Copy:
                case RequestedActivity.Cut:
                case RequestedActivity.Delete:
                case RequestedActivity.Insert:
                case RequestedActivity.Lock:
                case RequestedActivity.ManageRelations:
                case RequestedActivity.ManageWorkflow:
                case RequestedActivity.SendAlerts:
                case RequestedActivity.Unlock:
                    // The comparison uses the enum's underlying numeric values, so the outcome
                    // depends on how AccessLevel is declared: Owner itself or any higher value
                    // gives ForceDeny.
                    if (accessLevel >= AccessLevel.Owner)
                    {
                        authorization = Authorization.ForceDeny;  

                    }
                    break;
                case RequestedActivity.PrintDocument:
                case RequestedActivity.Publish:
                case RequestedActivity.Archive:
                case RequestedActivity.Unpublish:
                case RequestedActivity.Validate:
                case RequestedActivity.Update:
                case RequestedActivity.ViewHistory:
                    // The same rule applies here with User as the threshold.
                    if (accessLevel >= AccessLevel.User)
                    {
                        authorization = Authorization.ForceDeny;   
                    }
                    break;
                // Custom, Approve, Read and any unlisted activity keep ForceAllow whatever the
                // access level.
                case RequestedActivity.Custom:
                    break;
                case RequestedActivity.Approve:
                    break;
                case RequestedActivity.Read:
                    break;
                default:
                    break;
            }

            return authorization;
        }

    }
}
