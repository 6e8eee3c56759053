namespace Syritia.SecurityManager {
   /// <summary>
   /// No member is zero, so a default-initialized value matches none of the named events.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1008:EnumsShouldHaveZeroValue")]
   public enum AccessManagementEvent {
      UME_ADD = 1,    // Add user triggers this method
      UME_DELETE = 2, // Delete user triggers this method
      UME_MODIFY = 3, // Modify user triggers this method
      UME_RESET = 4, // Reset passwords triggers this method
      UME_DATABASE_CREATE = 5, // Upload passwords file triggers this method
      UME_DATABASE_CHANGE = 6, // Change passwords file triggers this method
      UME_LOG_ON = 7, // Log on triggers this method
      UME_LOG_ON_FAILED = 8, // Log on failed triggers this method
      UME_DELETE_ALL = 9, //Delete all passwords file triggers this method

      // Certificate management status...
      CME_ENABLE_CERTIFICATION = 10, // Certification is enabled
      CME_DISABLE_CERTIFICATION = 11 // Certification is disabled
   }
}
