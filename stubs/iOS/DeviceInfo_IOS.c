/* Stand-in for the iOS device, which this machine lacks: the native bindings of DeviceInfo_IOS, built
   as lib__Internal.so. Each answers from the environment variable named after it; unset means empty,
   0 or false. Strings are strdup'ed, since .NET frees what a binding returns. */
#include <stdlib.h>
#include <string.h>

static const char *env(const char *name)
{
  const char *value = getenv(name);
  return value ? value : "";
}

#define TEXT(name) char *name(void) { return strdup(env(#name)); }
#define NUMBER(name) int name(void) { return atoi(env(#name)); }
#define FLAG(name) int name(void) { return !strcmp(env(#name), "true") || atoi(env(#name)); }

TEXT(getAdvertisingIdentifier) TEXT(getCarrierName) TEXT(getDeviceID) TEXT(getDisplayVersion)
NUMBER(getFullVersion) FLAG(isConnectedToCell) FLAG(isConnectedToWiFi) FLAG(limitAdTracking)
TEXT(getPackageName) TEXT(getPhoneName) TEXT(getReferralCode) TEXT(getRegistrationID)
NUMBER(getScreenSize) NUMBER(getSDKVersion) TEXT(getPlatform) TEXT(getSystemVersion)
TEXT(getUniqueIdentifier) TEXT(getLocaleLanguage) TEXT(getLocaleCountry) TEXT(getSignature)
